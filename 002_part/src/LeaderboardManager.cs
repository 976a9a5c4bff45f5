using System;
using System.Collections.Generic;
using GarvaRo;

/// <summary>
/// Reads a player's score and the time left until the leaderboards reset from the game's server.
/// </summary>
public class LeaderboardManager
{
	private static LeaderboardManager instance;

	public static LeaderboardManager Instance
	{
		get
		{
			if (instance == null)
				instance = new LeaderboardManager();
			return instance;
		}
	}

	/// <summary>A player without a score on the leaderboard reads as a failure.</summary>
	public void GetScoreById(string playerId, string leaderboardId, Action<bool, int> cb)
	{
		Server.GetScores(leaderboardId, new string[] { playerId }, delegate(bool ok, string error, List<Score> scores)
		{
			cb(ok && scores.Count > 0, ok && scores.Count > 0 ? scores[0].Value : 0);
		});
	}

	public void GetTimeLeftToReset(GarvaRoGetTimeLeftToResetRes cb)
	{
		Server.GetTimeLeftToReset(delegate(bool ok, string error, TimeSpan timeLeft)
		{
			cb(ok, timeLeft);
		});
	}
}
