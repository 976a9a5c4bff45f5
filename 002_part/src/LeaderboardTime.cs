/// <summary>
/// The period a leaderboard's scores cover.
/// </summary>
public enum LeaderboardTime
{
	ALL_TIME
}
