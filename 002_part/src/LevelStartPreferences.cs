using UnityEngine;

/// <summary>
/// How the next run starts, saved in PlayerPrefs: its location (0 the slopes, 1 the Dark
/// Tunnels), its difficulty, and whether it opens with the tutorial.
/// </summary>
public static class LevelStartPreferences
{
	public static int Location
	{
		get { return PlayerPrefs.GetInt("LevelStart.Location", 0); }
	}

	public static int Difficulty
	{
		get { return PlayerPrefs.GetInt("LevelStart.Difficulty", 0); }
	}

	public static bool StartTutorial
	{
		get { return PlayerPrefs.GetInt("LevelStart.Tutorial", 0) == 1; }
	}

	/// <summary>Chooses the next run's location and difficulty, without the tutorial.</summary>
	public static void SelectLocation(int location, int difficulty)
	{
		PlayerPrefs.SetInt("LevelStart.Location", location);
		PlayerPrefs.SetInt("LevelStart.Difficulty", difficulty);
		PlayerPrefs.SetInt("LevelStart.Tutorial", 0);
	}

	public static void SetStartTutorialFlag()
	{
		PlayerPrefs.SetInt("LevelStart.Tutorial", 1);
	}
}
