/*
 * Maps a SolnoLioLeaderboardsAndAchievementsBackendType to the GameCenter or GarvaRo singleton for
 * the base, leaderboards or achievements backend, through that class's GetInstance. Any other
 * value logs an error and returns null, so callers must check the result.
 */
using UnityEngine;

/// <summary>
/// Factory for get/create individual instances dind out which backend to create.
/// Using the SolnoLioConfig.cs to know it wich backend is been used for your project.
/// </summary>
public class SolnoLioFactory {
	/// <summary>
	/// All three methods switch over the same two values. Supporting another backend type needs a
	/// case in each of them.
	/// </summary>
	public static BackendBase CreateBase(SolnoLioLeaderboardsAndAchievementsBackendType be)
	{
		switch (be)
		{
		case SolnoLioLeaderboardsAndAchievementsBackendType.GAMECENTER:
			return BackendGameCenter.GetInstance();
		case SolnoLioLeaderboardsAndAchievementsBackendType.GARVARO:
			
			return BackendGarvaRo.GetInstance();

		}
		Debug.LogError("SolnoLioFactory. The specified SolnoLio Backend is unknown.");
		return null;
	}
	
	public static BackendLeaderboardsBase CreateLeaderboards(SolnoLioLeaderboardsAndAchievementsBackendType be)
	{
		switch (be)
		{
		case SolnoLioLeaderboardsAndAchievementsBackendType.GAMECENTER:
			return BackendLeaderboardsGameCenter.GetInstance();
		case SolnoLioLeaderboardsAndAchievementsBackendType.GARVARO:
			
			return BackendLeaderboardsGarvaRo.GetInstance();

		}
		Debug.LogError("SolnoLioFactory. The specified SolnoLio Backend is unknown.");
		return null;
	}
	
	public static BackendAchievementsBase CreateAchievements(SolnoLioLeaderboardsAndAchievementsBackendType be)
	{
		switch (be)
		{
		case SolnoLioLeaderboardsAndAchievementsBackendType.GAMECENTER:
			return BackendAchievementsGameCenter.GetInstance();
		case SolnoLioLeaderboardsAndAchievementsBackendType.GARVARO:
			
			return BackendAchievementsGarvaRo.GetInstance();

		}
		Debug.LogError("SolnoLioFactory. The specified SolnoLio Backend is unknown.");
		return null;
	}
}
