using System;
using System.Collections.Generic;
using GarvaRo;

/// <summary>
/// The startup info, read from the game's server the first time it is asked for: the time left
/// to the leaderboard reset and the startup settings. Null until the server has answered both.
/// </summary>
public static class StartupInfoManager
{
	private static StartupInfo startupInfo;
	private static StartupInfo reading;
	private static int waiting;
	private static bool failed;

	public static StartupInfo StartupInfo
	{
		get
		{
			if (startupInfo == null && reading == null)
			{
				reading = new StartupInfo();
				waiting = 2;
				failed = false;
				LeaderboardManager.Instance.GetTimeLeftToReset(OnTimeLeftToReset);
				Server.GetStartupSettings(OnSettings);
			}
			return startupInfo;
		}
	}

	public static bool IsStartupInfoAvailable()
	{
		return StartupInfo != null;
	}

	private static void OnTimeLeftToReset(bool res, TimeSpan timeLeft)
	{
		if (res)
			reading.timeLeftToResetLeaderboards = timeLeft;
		Answered(res);
	}

	/// <summary>
	/// The mob is there when the settings give its objective ("mobObjective"), with its
	/// qualification and reward.
	/// </summary>
	private static void OnSettings(bool res, string error, Dictionary<string, string> settings)
	{
		if (res)
		{
			reading.interstitialsEnabled = Setting(settings, "interstitialsEnabled") == "true";
			reading.useHeyZap = Setting(settings, "useHeyZap") == "true";
			if (Setting(settings, "mobObjective") != null)
			{
				var mob = new FredMobData();
				mob.Objective = int.Parse(settings["mobObjective"]);
				mob.QualifObjective = int.Parse(Setting(settings, "mobQualifObjective") ?? "1");
				mob.RewardType = (FredMobRewardType)Enum.Parse(typeof(FredMobRewardType), Setting(settings, "mobRewardType") ?? "SKULLIES");
				mob.RewardItemId = Setting(settings, "mobRewardItemId");
				mob.RewardItemCount = int.Parse(Setting(settings, "mobRewardItemCount") ?? "0");
				reading.mobCurrent = mob;
			}
		}
		Answered(res);
	}

	private static string Setting(Dictionary<string, string> settings, string name)
	{
		return settings.ContainsKey(name) ? settings[name] : null;
	}

	/// <summary>Once both have answered: the info when both succeeded, else a new read next time.</summary>
	private static void Answered(bool res)
	{
		failed |= !res;
		if (--waiting > 0)
			return;
		if (!failed)
			startupInfo = reading;
		reading = null;
	}
}
