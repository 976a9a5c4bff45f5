/*
 * GUI3DTransition.Begin raises this with itself as Target each time a step starts.
 */
namespace GUI3D
{
	public class GUI3DOnTransitionStartEvent
	{
		/// <summary>The transition that started.</summary>
		public readonly object Target;

		public GUI3DOnTransitionStartEvent(object target)
		{
			Target = target;
		}
	}
}
