using UnityEngine;

namespace GUI3D
{
	/// <summary>
	/// The scene's brightness, moving to the one set over the time given: it tints the scene's
	/// materials and, when asked, sets the intensity of its lights.
	/// </summary>
	public class LightingManager : MonoBehaviorSingleton<LightingManager>
	{
		public Material[] Materials;
		public Light[] Lights;
		public float Brightness = 1f;

		private float target = 1f;
		private float speed;
		private bool lights;

		public void SetBrightness(float brightness, float time, bool lights)
		{
			target = brightness;
			speed = Mathf.Abs(brightness - Brightness) / time;
			this.lights = lights;
		}

		private void Update()
		{
			Brightness = Mathf.MoveTowards(Brightness, target, speed * Time.deltaTime);
			foreach (var material in Materials)
				material.SetColor("_TintColor", Color.white * Brightness);
			if (lights)
				foreach (var light in Lights)
					light.intensity = Brightness;
		}
	}
}
