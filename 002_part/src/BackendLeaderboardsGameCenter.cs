/*
 * Game Center leaderboards, through one shared instance: GetScoresFriends loads a board's scores
 * for the given players through Unity's Social API. It replaces scoreData before it calls back.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Game Center's leaderboards.
/// </summary>
public class BackendLeaderboardsGameCenter : BackendLeaderboardsBase
{
	private static readonly BackendLeaderboardsGameCenter instance = new BackendLeaderboardsGameCenter();

	public static BackendLeaderboardsGameCenter GetInstance()
	{
		return instance;
	}

	/// <summary>
	/// Game Center ranks from 1 and keeps no level.
	/// </summary>
	public override void GetScoresFriends(string leaderboardId, LeaderboardTime time, string[] friendIds, SolnoLioCommandResult cb)
	{
		ILeaderboard board = Social.CreateLeaderboard();
		board.id = leaderboardId;
		board.SetUserFilter(friendIds);
		board.LoadScores(delegate(bool ok)
		{
			// The list is replaced even on failure, so GetScoreData then gives an empty list.
			scoreData = new List<GameLeaderboard>();
			if (ok)
			{
				// Game Center's rank 1 becomes rank 0, and each score's value is cast to int.
				foreach (IScore s in board.scores)
					scoreData.Add(new GameLeaderboard { playerId = s.userID, score = (int)s.value, rank = s.rank - 1 });
			}
			cb(ok, ok ? string.Empty : "Game Center scores not loaded");
		});
	}
}
