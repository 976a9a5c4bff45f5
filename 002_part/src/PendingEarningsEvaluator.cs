using BravomexFB;

namespace DangerousSports.GameButton
{
	/// <summary>
	/// Holds while bucks earned away from the game wait to be handed over; showing the incentive
	/// credits them.
	/// </summary>
	public class PendingEarningsEvaluator : IncentiveEvaluator
	{
		public override bool Evaluate()
		{
			return GameDataBase<GameData>.Instance.PendingEarnings > 0;
		}

		public override void OnShown()
		{
			var data = GameDataBase<GameData>.Instance;
			data.PlayerHardCash += data.PendingEarnings;
			data.PendingEarnings = 0;
		}
	}
}
