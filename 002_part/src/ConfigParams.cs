using UnityEngine;

/// <summary>
/// The game's settings and counters, saved in PlayerPrefs. Each launch is a new session: the
/// first use of Instance in a launch counts it.
/// </summary>
public class ConfigParams
{
	public enum Quality
	{
		Low,
		Medium,
		High
	}

	private static ConfigParams instance;

	public bool useGameCenter = true;
	public int sessionsCount;

	public static ConfigParams Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new ConfigParams();
				instance.sessionsCount = PlayerPrefs.GetInt("SessionsCount", 0) + 1;
				PlayerPrefs.SetInt("SessionsCount", instance.sessionsCount);
			}
			return instance;
		}
	}

	/// <summary>How many runs the player has started.</summary>
	public int PlaysCount
	{
		get { return PlayerPrefs.GetInt("PlaysCount", 0); }
		set { PlayerPrefs.SetInt("PlaysCount", value); }
	}

	public void SetQualitySettings(Quality quality)
	{
		PlayerPrefs.SetInt("Quality", (int)quality);
	}
}
