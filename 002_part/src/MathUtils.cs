using UnityEngine;

public static class MathUtils
{
	/// <summary>
	/// Eases current towards target as a critically damped spring over the frame's time; velocity
	/// carries the spring's speed from call to call.
	/// </summary>
	public static float SmoothDamp(float current, float target, ref float velocity, float smoothTime)
	{
		return Mathf.SmoothDamp(current, target, ref velocity, smoothTime);
	}
}
