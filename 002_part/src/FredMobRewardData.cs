/// <summary>
/// What a mob gives: its kind, the shop item (by id, for a shop item or scarf) and how many.
/// </summary>
public class FredMobRewardData
{
	public FredMobRewardType RewardType;
	public string RewardItemId;
	public int RewardItemCount;
}
