/*
 * Passes integer reads, writes and deletions straight to Unity's PlayerPrefs; GetInt returns
 * defaultValue when the key holds nothing.
 */
using UnityEngine;

/// <summary>
/// The game's access to PlayerPrefs.
/// </summary>
public static class PlayerPrefsWrapper
{
	public static int GetInt(string key, int defaultValue)
	{
		return PlayerPrefs.GetInt(key, defaultValue);
	}

	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}

	public static void DeleteKey(string key)
	{
		PlayerPrefs.DeleteKey(key);
	}
}
