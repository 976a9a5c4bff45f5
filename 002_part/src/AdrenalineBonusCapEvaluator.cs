using BravomexFB;

namespace DangerousSports.GameButton
{
	/// <summary>
	/// Holds once the player has played minPlays runs without ever raising the adrenaline bonus to
	/// its cap.
	/// </summary>
	public class AdrenalineBonusCapEvaluator : IncentiveEvaluator
	{
		private readonly int bonusCap, minPlays;

		public AdrenalineBonusCapEvaluator(int bonusCap, int minPlays)
		{
			this.bonusCap = bonusCap;
			this.minPlays = minPlays;
		}

		public override bool Evaluate()
		{
			return ConfigParams.Instance.PlaysCount >= minPlays && GameDataBase<GameData>.Instance.BestAdrenalineBonus < bonusCap;
		}
	}
}
