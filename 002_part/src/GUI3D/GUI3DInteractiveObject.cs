using System;
using GUI3D;
using UnityEngine;

/// <summary>
/// A GUI object that takes touches: OnClick when it is pressed and OnRelease when the press ends
/// on it. While CheckEvents is off it ignores both.
/// </summary>
public class GUI3DInteractiveObject : GUI3DObject
{
	public delegate void OnReleaseEvent(GUI3DOnReleaseEvent evt);

	public bool CheckEvents = true;

	public event Action<GUI3DOnClickEvent> ClickEvent;
	public event OnReleaseEvent ReleaseEvent;

	public void OnClick(Vector3 position)
	{
		if (CheckEvents && ClickEvent != null)
			ClickEvent(new GUI3DOnClickEvent());
	}

	public virtual void OnRelease(Vector3 position)
	{
		if (CheckEvents && ReleaseEvent != null)
			ReleaseEvent(new GUI3DOnReleaseEvent());
	}
}
