using System;
using BravomexFB;

namespace DangerousSports.GameButton
{
	/// <summary>
	/// Holds while an active mission is of one of the kinds and the player owns between minAmount
	/// and maxAmount of the item that helps with it.
	/// </summary>
	public class ShopItemAmountMissionEvaluator : IncentiveEvaluator
	{
		private readonly int itemId, minAmount, maxAmount;
		private readonly MissionType[] missions;

		public ShopItemAmountMissionEvaluator(int itemId, int minAmount, int maxAmount, MissionType[] missions)
		{
			this.itemId = itemId;
			this.minAmount = minAmount;
			this.maxAmount = maxAmount;
			this.missions = missions;
		}

		public override bool Evaluate()
		{
			return InRange(itemId, minAmount, maxAmount) && ActiveMission(m => Array.IndexOf(missions, m.Type) >= 0);
		}
	}
}
