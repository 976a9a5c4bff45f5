using UnityEngine;
using GUI3D;

/**
 * Script that sets up all the required information to display a social friend
 * 
 * Usage:
 * 
 * LoadFriend(): called by another script to tell the name and photo render objects which user id's 
 * information needs to be loaded.
 * 
 * Update(): Loops checking if the information requested has been loaded. When loaded it tells the 
 * linked render objects to display that information
 * */
public class SocialFriendDataLoader : MonoBehaviour
{
	public LeaderboardGUI requestDispatcher;
	
	public GUI3DText username;
	
	public GUI3DObject friendImage;

    /// <summary>
    /// Placeholder picture, taken from the material's first texture and reused whenever no photo is
    /// ready.
    /// </summary>
    Texture2D nopicTexture;

    string friendIdToLoad;

	SocialUserFriend friend;

    bool loaded;

    /// <summary>
    /// Names longer than this are cut and end with an ellipsis.
    /// </summary>
    public int maxUsernameLen = 10;
    
	public void Start()
	{
        if(friend == null) {
		    // load no pic state
		    UpdateUserImage();
        }
	}

    /// <summary>
    /// Loads a friend by id from the friends cache, requesting the list first if it is not loaded
    /// yet.
    /// </summary>
    public void LoadFriend(string id)
    {
        friendIdToLoad = id;

        // to minimize the requests, we retrieve the friend info from the Social Manager's cache
        if(MonoBehaviorSingletonCreate<SocialFriendsManager>.Instance.FriendsLoaded) {
            SocialUserFriend f = MonoBehaviorSingletonCreate<SocialFriendsManager>.Instance.GetFriend(id);
            if(f != null) {
                LoadFriend(f);
            }
            else {
                // Unknown ids show the id itself in place of a name.
                Clear(id);
            }
        }
        else {
            // Clear resets the shown user, so the id to load is set again afterwards.
            Clear(id);
            friendIdToLoad = id;
            // we need to request the friends list first
            MonoBehaviorSingletonCreate<SocialFriendsManager>.Instance.OnFacebookFriendsLoaded -= OnFacebookFriendsLoaded;
            MonoBehaviorSingletonCreate<SocialFriendsManager>.Instance.OnFacebookFriendsLoaded += OnFacebookFriendsLoaded;
            MonoBehaviorSingletonCreate<SocialFriendsManager>.Instance.RequestFriends();
        }
    }

    void OnFacebookFriendsLoaded()
    {
        // One-shot handler, removed on its first call.
        MonoBehaviorSingletonCreate<SocialFriendsManager>.Instance.OnFacebookFriendsLoaded -= OnFacebookFriendsLoaded;
        // A friend loaded meanwhile clears the pending id, so a late list does not overwrite that
        // friend.
        if(!string.IsNullOrEmpty(friendIdToLoad)) {
            SocialUserFriend f = MonoBehaviorSingletonCreate<SocialFriendsManager>.Instance.GetFriend(friendIdToLoad);
            if(f != null){
                LoadFriend(f);
            }
            else {
                Clear(friendIdToLoad);
            }
        }
    }
    
	public void LoadFriend(SocialUserFriend friend)
	{
        if(friend == null) {
            return;
        }

        // Clearing the pending id stops a later friends list from replacing this friend.
        friendIdToLoad = null;
		this.friend = friend;
		UpdateUserName();
		UpdateUserImage();
	}

    /// <summary>
    /// Shows the local player with the same name and picture display as a friend.
    /// </summary>
    public void LoadPlayer()
    {
        friendIdToLoad = null;
        friend = new SocialUserFriend();
        friend.Id = GamePlayer.FacebookPlayerId;
        friend.Name = GamePlayer.PlayerName;
        friend.Picture = GamePlayer.PlayerPicture;

        LoadFriend(friend);
    }

    // Clears the user information
    public void Clear(string defaultName = "")
    {
        friend = null;
        if(username) {
            // The name is set and refreshed only when a username text exists.
            username.Text = defaultName;
            username.RefreshText();
        }
        UpdateUserImage();
    }

	// Set the user name
	private void UpdateUserName()
	{
        if(username && friend != null) {
            string fullname = friend.Name;
            // With maxUsernameLen 10 a 14-letter name shows its first 10 letters followed by
            // "...".
            if(fullname.Length > maxUsernameLen) {
                fullname = fullname.Substring(0, maxUsernameLen)+"...";
            }
            username.Text = fullname;
            username.RefreshText();
        }
	}

	// Set the user image
	private void UpdateUserImage()
	{
        if(friendImage) {
            friendImage.RefreshUV();
            // The placeholder is captured once, before any photo replaces the main texture;
            // skinned objects are skipped.
            if(!nopicTexture && !friendImage.IsSkinned) {
                if(friendImage.ImageMaterial.mainTexture) {
                    nopicTexture = (Texture2D)friendImage.ImageMaterial.mainTexture;
                }
                else {
                    Debug.LogError("Missing 'friend face' texture in material " + friendImage.ImageMaterial);
                }
            }

            // see if we need to load the user picture
            if(friend != null && !string.IsNullOrEmpty(friend.Picture128)) {
                // if picture url is already on cache, simply create a texture from it
                if(SocialTextureCacheManager.ContainsTexture(friend.Picture128)) {
                    // loaded false makes Update poll the cache until the requested photo arrives.
                    loaded = true;
                    LoadTexture(SocialTextureCacheManager.GetTexture(friend.Picture128));
                }
                else {
                    // add the request to the dispatcher
                    requestDispatcher.AddRequest(friend.Picture128);
                    loaded = false;
                    LoadTexture(nopicTexture);
                }
            } 
            else {
                // clean current image
                loaded = true;
                LoadTexture(nopicTexture);
            }
        }
	}

    void LoadTexture(Texture2D tex)
    {
        friendImage.ImageMaterial.mainTexture = tex;
        friendImage.RefreshUV();
    }

    // if there is no cached url texture available, wait until it is loaded to assign the image render object
	public void Update()
	{
        // Polls each frame only while a photo is pending; once it is cached, UpdateUserImage shows
        // it and sets loaded.
        if(!loaded && friendImage && friend != null && !string.IsNullOrEmpty(friend.Picture128)) {
            if(SocialTextureCacheManager.ContainsTexture(friend.Picture128)) {
                UpdateUserImage();
            }
        }
	}
}
