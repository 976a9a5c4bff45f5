using BravomexFB;

namespace DangerousSports.GameButton
{
	/// <summary>
	/// Holds when the last run went without a sprint.
	/// </summary>
	public class SprintIncentiveEvaluator : IncentiveEvaluator
	{
		public override bool Evaluate()
		{
			return ConfigParams.Instance.PlaysCount > 0 && GameDataBase<GameData>.Instance.LastRunSprints == 0;
		}
	}
}
