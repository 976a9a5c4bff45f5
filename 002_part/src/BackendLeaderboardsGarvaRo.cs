using System.Collections.Generic;
using GarvaRo;

/// <summary>
/// The game's server's leaderboards.
/// </summary>
public class BackendLeaderboardsGarvaRo : BackendLeaderboardsBase
{
	private static readonly BackendLeaderboardsGarvaRo instance = new BackendLeaderboardsGarvaRo();

	public static BackendLeaderboardsGarvaRo GetInstance()
	{
		return instance;
	}

	/// <summary>
	/// The friends' rows and the player's own; players without a score have no row. The server
	/// keeps all-time scores only.
	/// </summary>
	public override void GetScoresFriends(string leaderboardId, LeaderboardTime time, string[] friendIds, SolnoLioCommandResult cb)
	{
		List<string> ids = new List<string>(friendIds);
		ids.Add(GamePlayer.PlayerId);
		Server.GetScores(leaderboardId, ids.ToArray(), delegate(bool ok, string error, List<Score> scores)
		{
			scoreData = new List<GameLeaderboard>();
			if (ok)
			{
				foreach (Score s in scores)
					scoreData.Add(new GameLeaderboard { playerId = s.PlayerId, score = s.Value, rank = s.Rank, playerLevel = s.Level });
			}
			cb(ok, error);
		});
	}
}
