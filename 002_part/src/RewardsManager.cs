/// <summary>
/// The kinds of reward, and a reward: its kind, its shop item (for a shop item or scarf) and how
/// many.
/// </summary>
public static class RewardsManager
{
	public enum RewardType
	{
		None,
		Bucks,
		Skullies,
		ShopItem,
		Shield,
		SafetySpring,
		Clover,
		Scarf,
		EarlyStart,
		NOT_USED_Resurrect
	}

	public class Reward
	{
		public RewardType Type;
		public int ItemId;
		public int Count;
	}
}
