// Stand-in for the MOGA game controller's plug-in: disconnected unless the host connects it; a
// button the host presses counts as pressed down during the next frame.
using System.Collections.Generic;
using UnityEngine;

namespace Moga
{
	public enum Button
	{
		A,
		B,
		Select,
		Start
	}

	public static class Controller
	{
		private static readonly Dictionary<Button, int> pressedFrames = new Dictionary<Button, int>();

		/// <summary>Set by the host.</summary>
		public static bool Connected;

		/// <summary>For the host: the button is pressed down during the next frame.</summary>
		public static void Press(Button button)
		{
			pressedFrames[button] = Time.frameCount + 1;
		}

		public static bool GetButtonDown(Button button)
		{
			int frame;
			return Connected && pressedFrames.TryGetValue(button, out frame) && frame == Time.frameCount;
		}
	}
}
