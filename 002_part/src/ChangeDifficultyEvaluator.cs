using BravomexFB;

namespace DangerousSports.GameButton
{
	/// <summary>
	/// Holds when a run on the easiest difficulty has just set the highscore.
	/// </summary>
	public class ChangeDifficultyEvaluator : IncentiveEvaluator
	{
		public override bool Evaluate()
		{
			return LevelStartPreferences.Difficulty == 0 && CharHelper.Available && CharHelper.GetAvatar().score.Score > 0 && CharHelper.GetAvatar().score.Score >= CharHelper.GetAvatar().score.Highscore;
		}
	}
}
