using UnityEngine;

/// <summary>
/// The leaderboards and achievements backend the game uses, chosen by Init: none before it.
/// </summary>
public static class SolnoLioLeaderboardsAndAchievementsBackEnd
{
	private static bool enabled;
	private static SolnoLioLeaderboardsAndAchievementsBackendType backendType;

	/// <summary>
	/// Game Center on iOS when the config asks for it; the game's server everywhere else.
	/// </summary>
	public static void Init()
	{
		if (ConfigParams.Instance.useGameCenter && Application.platform == RuntimePlatform.IPhonePlayer)
			backendType = SolnoLioLeaderboardsAndAchievementsBackendType.GAMECENTER;
		else
			backendType = SolnoLioLeaderboardsAndAchievementsBackendType.GARVARO;
		enabled = true;
	}

	public static bool IsEnabled()
	{
		return enabled;
	}

	public static BackendBase GetBackendBase()
	{
		return enabled ? SolnoLioFactory.CreateBase(backendType) : null;
	}

	public static BackendLeaderboardsBase GetBackendLeaderboards()
	{
		return enabled ? SolnoLioFactory.CreateLeaderboards(backendType) : null;
	}

	public static BackendAchievementsBase GetBackendAchievements()
	{
		return enabled ? SolnoLioFactory.CreateAchievements(backendType) : null;
	}
}
