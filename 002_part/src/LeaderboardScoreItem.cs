/*
 * Shows one leaderboard row with its rank, score, name, level and picture. The player's own row is
 * tinted green and other rows a half-transparent white. Pictures come from
 * SocialTextureCacheManager. A row on the active page queues a missing picture through
 * LeaderboardGUI.AddRequest, and Update polls the cache so the picture appears once LeaderboardGUI
 * has downloaded it. Until then the image's original texture is shown as a placeholder.
 */
using UnityEngine;

public class LeaderboardScoreItem : GUI3DPooledPageSliderItem<LeaderboardScoreData, LeaderboardPage>
{
	public GUI3DText levelText;
	public GUI3DText rank;
	public GUI3DText score;
	public GUI3DText username;
    public GUI3DObject bar;
	public GUI3DObject friendImage;
    private Texture2D nopicTexture;

    public override void Refresh()
    {
        if (this.rank)
            this.rank.Text = this.Item.rank.ToString();

        if (this.score)
            this.score.Text = this.Item.score.ToString();

        if (this.username)
            this.username.Text = this.Item.playerName;

        // Captures the image's starting texture once, before any picture replaces it, so it can be
        // restored for rows without a cached picture.
        if (this.nopicTexture == null)
            this.nopicTexture = (Texture2D)this.friendImage.ImageMaterial.mainTexture;

		
		if(levelText)
		{
			levelText.Number = Item.level;
        }		

        // The player's row is found by matching the display name, so a friend with the same name
        // is highlighted too.
        if (this.Item.playerName == GamePlayer.PlayerName)
        {
            this.bar.color = Color.green;
            this.bar.DuplicateMaterial = true;
            this.bar.RefreshMaterial(this.bar.Skin, true);
            this.bar.RefreshUV();
            this.username.Color = Color.green;
            this.username.RefreshText();
        }
        else
        {
            this.bar.color = new Color(1, 1, 1, 0.5f);
            this.bar.DuplicateMaterial = true;
            this.bar.RefreshMaterial(this.bar.Skin, true);
            this.bar.RefreshUV();
            this.username.Color = Color.white;
            this.username.RefreshText();
        }

        if (this.friendImage)
        {

            this.friendImage.RefreshUV();

            // Refresh only uses cached pictures. Downloads are requested from OnActivePage, so
            // pages the user never views do not download anything.
            if (!string.IsNullOrEmpty(this.Item.url))
            {
                if (SocialTextureCacheManager.ContainsTexture(this.Item.url))
                {
                    LoadTexture(SocialTextureCacheManager.GetTexture(this.Item.url));
                }
                else
                {
                    LoadTexture(nopicTexture);
                }
            }
        }
    }

    protected override void OnActivePage()
    {
        if (this.friendImage)
        {
            this.friendImage.RefreshUV();

            if (!string.IsNullOrEmpty(this.Item.url))
            {
                if (SocialTextureCacheManager.ContainsTexture(this.Item.url))
                {
                    LoadTexture(SocialTextureCacheManager.GetTexture(this.Item.url));
                }
                else
                {
                    MonoBehaviorSingletonGUI3D<LeaderboardGUI>.Instance.AddRequest(this.Item.url);
                    LoadTexture(nopicTexture);
                }
            }
        }
    }

    private void LoadTexture(Texture2D tex)
    {
        this.friendImage.ImageMaterial.mainTexture = tex;
        this.friendImage.RefreshUV();
    }

    /// <summary>
    /// Checks every frame and reapplies the cached texture once it exists, which is how finished
    /// downloads appear without a refresh.
    /// </summary>
    public void Update()
    {
        if (SocialTextureCacheManager.ContainsTexture(Item.url))
        {
             LoadTexture(SocialTextureCacheManager.GetTexture(Item.url)); 
        }
    }
}
