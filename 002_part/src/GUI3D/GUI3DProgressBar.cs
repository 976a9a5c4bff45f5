using UnityEngine;

namespace GUI3D
{
	/// <summary>
	/// A bar filled from the left: Progress (0 to 100) scales its width.
	/// </summary>
	public class GUI3DProgressBar : GUI3DObject
	{
		private int progress = 100;
		private float fullWidth = -1f;

		public int Progress
		{
			get { return progress; }
			set
			{
				progress = Mathf.Min(100, value < 0 ? 0 : value);
				if (fullWidth < 0f)
					fullWidth = transform.localScale.x;
				var scale = transform.localScale;
				scale.x = fullWidth * progress / 100f;
				transform.localScale = scale;
			}
		}
	}
}
