using System;

/// <summary>
/// The startup info, read from the game's server the first time it is asked for; null until the
/// server has answered.
/// </summary>
public static class StartupInfoManager
{
	private static StartupInfo startupInfo;

	public static StartupInfo StartupInfo
	{
		get
		{
			if (startupInfo == null)
				LeaderboardManager.Instance.GetTimeLeftToReset(OnTimeLeftToReset);
			return startupInfo;
		}
	}

	private static void OnTimeLeftToReset(bool res, TimeSpan timeLeft)
	{
		if (res)
		{
			startupInfo = new StartupInfo();
			startupInfo.timeLeftToResetLeaderboards = timeLeft;
		}
	}
}
