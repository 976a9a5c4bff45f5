using BravomexFB;

namespace DangerousSports.GameButton
{
	/// <summary>
	/// Holds when the reaper caught the rider at the end of the last run.
	/// </summary>
	public class LeaveGrimmyBehindEvaluator : IncentiveEvaluator
	{
		public override bool Evaluate()
		{
			return GameDataBase<GameData>.Instance.LastRunCaught == 1;
		}
	}
}
