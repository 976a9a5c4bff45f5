using UnityEngine;

namespace GUI3D
{
	/// <summary>
	/// The track's weathers (snowfall, fog...), of which the active one is on.
	/// </summary>
	public class WeatherManager : MonoBehaviorSingleton<WeatherManager>
	{
		public GameObject[] Weathers;

		/// <summary>Null in clear weather.</summary>
		public GameObject ActiveWeather
		{
			get
			{
				foreach (var weather in Weathers)
					if (weather.activeSelf)
						return weather;
				return null;
			}
		}
	}
}
