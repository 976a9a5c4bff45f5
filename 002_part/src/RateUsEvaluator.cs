using BravomexFB;

namespace DangerousSports.GameButton
{
	/// <summary>
	/// Holds once the player has played enough runs and sessions and reached the level.
	/// </summary>
	public class RateUsEvaluator : IncentiveEvaluator
	{
		private readonly int minPlays, minSessions, minLevel;

		public RateUsEvaluator(int minPlays, int minSessions, int minLevel)
		{
			this.minPlays = minPlays;
			this.minSessions = minSessions;
			this.minLevel = minLevel;
		}

		public override bool Evaluate()
		{
			return ConfigParams.Instance.PlaysCount >= minPlays && ConfigParams.Instance.sessionsCount >= minSessions && GameDataBase<GameData>.Instance.Level >= minLevel;
		}
	}
}
