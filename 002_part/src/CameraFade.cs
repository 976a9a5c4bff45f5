using System;
using UnityEngine;

namespace GUI3D
{
	/// <summary>
	/// A colour over the whole screen: fading out covers the screen with alphaColor over the time
	/// given, fading in uncovers it; the fades run on real time, paused or not. Instance makes the
	/// fader when the scene has none.
	/// </summary>
	public class CameraFade : MonoBehaviour
	{
		private static CameraFade instance;

		public Color alphaColor = Color.black;
		/// <summary>How much of the screen the colour covers, from 0 to 1.</summary>
		public float Cover;

		private float target;
		private float speed;
		private Action onComplete;

		public static CameraFade Instance
		{
			get
			{
				if (instance == null)
					instance = new GameObject("CameraFade").AddComponent<CameraFade>();
				return instance;
			}
		}

		public void FadeOut(float time, Action onComplete)
		{
			Fade(1f, time, onComplete);
		}

		public void FadeIn(float time)
		{
			Fade(0f, time, null);
		}

		private void Fade(float cover, float time, Action onComplete)
		{
			target = cover;
			speed = 1f / time;
			this.onComplete = onComplete;
		}

		private void Update()
		{
			Cover = Mathf.MoveTowards(Cover, target, speed * Time.unscaledDeltaTime);
			if (Cover == target && onComplete != null)
			{
				var done = onComplete;
				onComplete = null;
				done();
			}
		}
	}
}
