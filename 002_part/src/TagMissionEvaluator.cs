using BravomexFB;

namespace DangerousSports.GameButton
{
	/// <summary>
	/// Holds while an active mission has a tag.
	/// </summary>
	public class TagMissionEvaluator : IncentiveEvaluator
	{
		public override bool Evaluate()
		{
			return ActiveMission(m => m.HasTag());
		}
	}
}
