using BravomexFB;

namespace DangerousSports.GameButton
{
	/// <summary>
	/// Holds while the player does not own the world and can afford it.
	/// </summary>
	public class DarkTunnelsEvaluator : IncentiveEvaluator
	{
		private readonly int itemId;

		public DarkTunnelsEvaluator(int itemId)
		{
			this.itemId = itemId;
		}

		public override bool Evaluate()
		{
			return MonoBehaviorSingletonCreate<Shop>.Instance.GetAmount(itemId) == 0 && CanAfford(itemId);
		}
	}
}
