using System;
using BravomexFB;

namespace DangerousSports.GameButton
{
	/// <summary>
	/// Holds while an active mission is of one of the kinds, or rides the vehicle, and the upgrade
	/// that helps with it is between minLevel and maxLevel.
	/// </summary>
	public class ShopItemUpgradeLevelMissionEvaluator : IncentiveEvaluator
	{
		private readonly int itemId, minLevel, maxLevel;
		private readonly MissionType[] missions;
		private readonly VehicleType? vehicle;

		public ShopItemUpgradeLevelMissionEvaluator(int itemId, int minLevel, int maxLevel, MissionType[] missions, VehicleType? vehicle = null)
		{
			this.itemId = itemId;
			this.minLevel = minLevel;
			this.maxLevel = maxLevel;
			this.missions = missions;
			this.vehicle = vehicle;
		}

		public override bool Evaluate()
		{
			return InRange(itemId, minLevel, maxLevel) && ActiveMission(m => (missions != null && Array.IndexOf(missions, m.Type) >= 0) || (vehicle != null && m.Vehicle == vehicle.ToString()));
		}
	}
}
