using BravomexFB;

namespace DangerousSports.GameButton
{
	/// <summary>
	/// Holds while the player has at least amount skullies, or bucks.
	/// </summary>
	public class LotsOfSkulliesEvaluator : IncentiveEvaluator
	{
		private readonly int amount;
		private readonly bool bucks;

		public LotsOfSkulliesEvaluator(int amount, bool bucks)
		{
			this.amount = amount;
			this.bucks = bucks;
		}

		public override bool Evaluate()
		{
			return (bucks ? GameDataBase<GameData>.Instance.PlayerHardCash : GameDataBase<GameData>.Instance.PlayerSoftCash) >= amount;
		}
	}
}
