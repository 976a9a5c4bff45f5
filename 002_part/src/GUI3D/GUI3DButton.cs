using UnityEngine;

/// <summary>
/// A button that runs its transition through the GUI3DManager when released, unless a release
/// handler set CancelActions.
/// </summary>
public class GUI3DButton : GUI3DInteractiveObject
{
	public string ExcuteTransition;
	public bool CancelActions;

	public override void OnRelease(Vector3 position)
	{
		if (!CheckEvents)
			return;
		CancelActions = false;
		base.OnRelease(position);
		if (!CancelActions && !string.IsNullOrEmpty(ExcuteTransition))
			MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition(ExcuteTransition);
	}
}
