/// <summary>
/// Where the leaderboards and achievements are kept: Game Center, or the game's server.
/// </summary>
public enum SolnoLioLeaderboardsAndAchievementsBackendType
{
	GAMECENTER,
	GARVARO
}
