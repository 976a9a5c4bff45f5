using UnityEngine;

/// <summary>
/// Loads the game's scenes and remembers the one that was left.
/// </summary>
public static class Loader
{
	private const string MainMenuLevelName = "MainMenu";

	private static string lastLevel = string.Empty;

	public static string GetMainMenuLevelName()
	{
		return MainMenuLevelName;
	}

	/// <summary>The scene left by the last load; empty before any.</summary>
	public static string GetLastLevel()
	{
		return lastLevel;
	}

	public static void LoadLevel(string levelName)
	{
		lastLevel = Application.loadedLevelName;
		Application.LoadLevel(levelName);
	}
}
