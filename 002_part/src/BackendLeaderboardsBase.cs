using System.Collections.Generic;

/// <summary>
/// A backend's leaderboards: GetScoresFriends loads the rows that GetScoreData then gives.
/// </summary>
public abstract class BackendLeaderboardsBase
{
	protected List<GameLeaderboard> scoreData = new List<GameLeaderboard>();

	public abstract void GetScoresFriends(string leaderboardId, LeaderboardTime time, string[] friendIds, SolnoLioCommandResult cb);

	public List<GameLeaderboard> GetScoreData()
	{
		return scoreData;
	}
}
