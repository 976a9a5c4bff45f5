using BravomexFB;

namespace DangerousSports.GameButton
{
	/// <summary>
	/// Holds once Tapjoy placements have earned points since it was last shown.
	/// </summary>
	public class TapjoyRewardEvaluator : IncentiveEvaluator
	{
		private int earned;

		public TapjoyRewardEvaluator()
		{
			TapjoyPlacementsManager.callbackOnEarnings += points => earned += points;
		}

		public override bool Evaluate()
		{
			return earned > 0;
		}

		public override void OnShown()
		{
			earned = 0;
		}
	}
}
