// Stand-in for UnityEngine.Input: keys and buttons that the host presses for the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Only the host can press keys and buttons, and a press counts for the one frame after it. An
	/// axis or button that was never set gives 0 or false here, where Unity throws for one not set
	/// up.
	/// </summary>
	public enum KeyCode
	{
		None,
		Escape,
		Return,
		Space,
		JoystickButton0,
		JoystickButton1,
		JoystickButton11,
		Joystick1Button0,
		Joystick1Button1
	}

	public static class Input
	{
		private static readonly HashSet<KeyCode> pressedKeys = new HashSet<KeyCode>();
		private static readonly HashSet<string> pressedButtons = new HashSet<string>();
		private static readonly HashSet<KeyCode> frameKeys = new HashSet<KeyCode>();
		private static readonly HashSet<string> frameButtons = new HashSet<string>();
		private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		internal static void PressKey(KeyCode key)
		{
			pressedKeys.Add(key);
		}

		internal static void PressButton(string buttonName)
		{
			pressedButtons.Add(buttonName);
		}

		internal static void SetAxis(string axisName, float value)
		{
			axes[axisName] = value;
		}

		public static float GetAxis(string axisName)
		{
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0f;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return frameKeys.Contains(key);
		}

		public static bool GetButtonDown(string buttonName)
		{
			return frameButtons.Contains(buttonName);
		}

		internal static void BeginFrame()
		{
			frameKeys.UnionWith(pressedKeys);
			frameButtons.UnionWith(pressedButtons);
			pressedKeys.Clear();
			pressedButtons.Clear();
		}

		internal static void EndFrame()
		{
			frameKeys.Clear();
			frameButtons.Clear();
		}

		internal static void Reset()
		{
			pressedKeys.Clear();
			pressedButtons.Clear();
			axes.Clear();
			EndFrame();
		}
	}
}
