using BravomexFB;

namespace DangerousSports.GameButton
{
	/// <summary>
	/// Holds while today's daily reward is due; showing the incentive hands it over.
	/// </summary>
	public class DailyRewardEvaluator : IncentiveEvaluator
	{
		private readonly DailyRewardMgr manager;

		public DailyRewardEvaluator(DailyRewardMgr manager)
		{
			this.manager = manager;
		}

		public override bool Evaluate()
		{
			return manager.IsRewardDue;
		}

		public override void OnShown()
		{
			manager.CollectReward();
		}
	}
}
