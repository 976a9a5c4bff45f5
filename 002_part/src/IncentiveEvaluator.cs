using System;

namespace BravomexFB
{
	/// <summary>
	/// Decides whether an incentive has something to say now, over the game's saved state.
	/// </summary>
	public abstract class IncentiveEvaluator
	{
		public abstract bool Evaluate();

		/// <summary>The incentive was shown: what it offered is handed over.</summary>
		public virtual void OnShown()
		{
		}

		/// <summary>The player owns between min and max of the item (upgrade levels, boosts).</summary>
		protected static bool InRange(int itemId, int min, int max)
		{
			var amount = MonoBehaviorSingletonCreate<Shop>.Instance.GetAmount(itemId);
			return amount >= min && amount <= max;
		}

		/// <summary>The player has the item's price in its currency.</summary>
		protected static bool CanAfford(int itemId)
		{
			var item = MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(itemId);
			var data = GameDataBase<GameData>.Instance;
			return (item.InBucks ? data.PlayerHardCash : data.PlayerSoftCash) >= item.Price;
		}

		/// <summary>One of the active missions is of the kind.</summary>
		protected static bool ActiveMission(Predicate<Mission> kind)
		{
			var missions = MonoBehaviorSingleton<MissionsManager>.Instance;
			for (var slot = 0; missions != null && slot < missions.GetActiveMissionsSlotsCount(); slot++)
				if (missions.GetActiveMission(slot) != null && kind(missions.GetActiveMission(slot)))
					return true;
			return false;
		}
	}
}
