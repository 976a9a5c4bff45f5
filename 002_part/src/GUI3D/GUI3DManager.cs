using System;
using UnityEngine;

/// <summary>
/// The GUI's root: its transition manager sits on the same object, and DeltaTime is the GUI's
/// time step, the frame's time held to at most MaxDeltaTime so a long frame does not skip a
/// whole animation.
/// </summary>
public class GUI3DManager : MonoBehaviorSingleton<GUI3DManager>
{
	public float MaxDeltaTime = 0.1f;

	public GUI3DTransitionManager TransitionManager
	{
		get { return GetComponent<GUI3DTransitionManager>(); }
	}

	public float DeltaTime
	{
		get { return Mathf.Min(Time.deltaTime, MaxDeltaTime); }
	}

	/// <summary>
	/// With queue set, waits for a transition that is running to end first.
	/// </summary>
	public void ExecuteTransition(string transitionName, bool queue = false)
	{
		TransitionManager.ExecuteTransition(transitionName, queue);
	}

	public void ExecuteTransition(string transitionName, Action<bool> onEnd)
	{
		TransitionManager.ExecuteTransition(transitionName, false, onEnd);
	}
}
