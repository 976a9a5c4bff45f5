// Stand-in for UnityEngine.Social over Game Center: the local user signs in only when the host
// has set Host.GameCenterUser; reported achievements and scores are kept per user in memory.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	/// <summary>
	/// Signs-in state and id only, where the engine's ILocalUser also carries a user name, friends
	/// and LoadFriends.
	/// </summary>
	public interface ILocalUser
	{
		bool authenticated { get; }
		string id { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface IAchievement
	{
		string id { get; }
		double percentCompleted { get; }
		bool completed { get; }
		bool hidden { get; }
		DateTime lastReportedDate { get; }
	}

	public interface IScore
	{
		string userID { get; }
		long value { get; }
		int rank { get; }
	}

	/// <summary>
	/// Keeps only an id, scores, a user filter and LoadScores, where the engine's ILeaderboard also
	/// has loading, userScope, range, timeScope, title and localUserScore.
	/// </summary>
	public interface ILeaderboard
	{
		string id { get; set; }
		IScore[] scores { get; }
		void SetUserFilter(string[] userIDs);
		void LoadScores(Action<bool> callback);
	}
}

namespace UnityEngine
{
	public static class Social
	{
		private class LocalUser : ILocalUser
		{
			public bool authenticated { get; set; }
			public string id { get; set; }

			/// <summary>
			/// Signs in at once and calls back before returning, with no platform sign-in, unlike
			/// the engine, which asks Game Center.
			/// </summary>
			public void Authenticate(Action<bool> callback)
			{
				authenticated = Host.GameCenterUser != null;
				id = Host.GameCenterUser;
				callback(authenticated);
			}
		}

		private class Achievement : IAchievement
		{
			public string id { get; set; }
			public double percentCompleted { get; set; }
			public bool completed { get { return percentCompleted >= 100.0; } }
			public bool hidden { get; set; }
			public DateTime lastReportedDate { get; set; }
		}

		private class Score : IScore
		{
			public string userID { get; set; }
			public long value { get; set; }
			public int rank { get; set; }
		}

		private class Leaderboard : ILeaderboard
		{
			private string[] users = new string[0];

			public string id { get; set; }
			public IScore[] scores { get; private set; }

			public void SetUserFilter(string[] userIDs)
			{
				users = userIDs;
			}

			/// <summary>The filtered users' scores with their ranks on the whole board, from 1.</summary>
			public void LoadScores(Action<bool> callback)
			{
				var board = new List<Score>(Board(id).Values);
				board.Sort((a, b) => b.value.CompareTo(a.value));
				for (var i = 0; i < board.Count; i++)
					board[i].rank = i + 1;
				scores = board.FindAll(s => Array.IndexOf(users, s.userID) >= 0).ToArray();
				callback(localUser.authenticated);
			}
		}

		private static LocalUser user = new LocalUser();
		private static readonly Dictionary<string, Dictionary<string, Achievement>> achievements = new Dictionary<string, Dictionary<string, Achievement>>();
		private static readonly Dictionary<string, Dictionary<string, Score>> boards = new Dictionary<string, Dictionary<string, Score>>();

		public static ILocalUser localUser
		{
			get { return user; }
		}

		internal static void Reset()
		{
			user = new LocalUser();
			achievements.Clear();
			boards.Clear();
		}

		private static Dictionary<string, Score> Board(string board)
		{
			if (!boards.ContainsKey(board))
				boards[board] = new Dictionary<string, Score>();
			return boards[board];
		}

		private static Dictionary<string, Achievement> Achievements()
		{
			if (!achievements.ContainsKey(user.id))
				achievements[user.id] = new Dictionary<string, Achievement>();
			return achievements[user.id];
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (user.authenticated)
				Achievements()[achievementID] = new Achievement { id = achievementID, percentCompleted = progress, lastReportedDate = DateTime.Now };
			callback(user.authenticated);
		}

		public static void LoadAchievements(Action<IAchievement[]> callback)
		{
			callback(user.authenticated ? new List<IAchievement>(Achievements().Values).ToArray() : new IAchievement[0]);
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (user.authenticated)
				Board(board)[user.id] = new Score { userID = user.id, value = score };
			callback(user.authenticated);
		}

		public static ILeaderboard CreateLeaderboard()
		{
			return new Leaderboard();
		}

		public static void ShowLeaderboardUI()
		{
			// Only writes a log line, where the engine's Social.ShowLeaderboardUI opens the
			// platform's leaderboard view.
			Debug.Log("Game Center: leaderboards shown");
		}

		public static void ShowAchievementsUI()
		{
			Debug.Log("Game Center: achievements shown");
		}
	}
}
