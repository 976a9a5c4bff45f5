using BravomexFB;
using GUI3D;

namespace DangerousSports.GameButton
{
	/// <summary>
	/// Holds while the server offers a mob the player has not joined.
	/// </summary>
	public class NewMobAvailableEvaluator : IncentiveEvaluator
	{
		public override bool Evaluate()
		{
			return StartupInfoManager.StartupInfo != null && StartupInfoManager.StartupInfo.mobCurrent != null && (!MonoBehaviorSingleton<MobMissionManager>.IsAvailable() || MonoBehaviorSingleton<MobMissionManager>.Instance.CurrentMob != StartupInfoManager.StartupInfo.mobCurrent);
		}
	}
}
