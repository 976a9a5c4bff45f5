using BravomexFB;

namespace DangerousSports.GameButton
{
	/// <summary>
	/// Holds while the upgrade's level is between minLevel and maxLevel and, when asked, the player
	/// can afford the next one.
	/// </summary>
	public class ShopItemUpgradeLevelEvaluator : IncentiveEvaluator
	{
		private readonly int itemId, minLevel, maxLevel;
		private readonly bool affordable;

		public ShopItemUpgradeLevelEvaluator(int itemId, int minLevel, int maxLevel, bool affordable = false)
		{
			this.itemId = itemId;
			this.minLevel = minLevel;
			this.maxLevel = maxLevel;
			this.affordable = affordable;
		}

		public override bool Evaluate()
		{
			return InRange(itemId, minLevel, maxLevel) && (!affordable || CanAfford(itemId));
		}
	}
}
