using UnityEngine;

/// <summary>
/// The graphics quality: the one the player chose, else High on a desktop and Medium on a phone
/// (Low on a Kindle).
/// </summary>
public static class QualityManager
{
	public static ConfigParams.Quality GetQuality()
	{
		if (PlayerPrefs.HasKey("Quality"))
			return (ConfigParams.Quality)PlayerPrefs.GetInt("Quality");
		if (IsKINDLE())
			return ConfigParams.Quality.Low;
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
			return ConfigParams.Quality.Medium;
		return ConfigParams.Quality.High;
	}

	public static bool HasHighQualityShading()
	{
		return GetQuality() == ConfigParams.Quality.High;
	}

	/// <summary>An Amazon Kindle: an Android device whose model names its maker.</summary>
	public static bool IsKINDLE()
	{
		return Application.platform == RuntimePlatform.Android && SystemInfo.deviceModel.StartsWith("Amazon");
	}
}
