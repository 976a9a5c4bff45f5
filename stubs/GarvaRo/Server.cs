// Stand-in for the game's own server (GarvaRo), in-process: per-user saved data, player
// profiles, per-leaderboard scores with ranks, per-player achievements and the time left until
// the leaderboards reset. The host sets it up. Each request is answered through its callback on
// the next frame, as a reply from the network would be, and fails while the host has the server
// down or the device is offline.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GarvaRo
{
	public class Score
	{
		public string PlayerId;
		public int Value;
		public int Level;
		/// <summary>The place on the whole leaderboard, from 0.</summary>
		public int Rank;
	}

	public static class Server
	{
		/// <summary>Answers the requests of the frame before.</summary>
		private class Replies : MonoBehaviour
		{
			private void Update()
			{
				var due = pending.ToArray();
				pending.Clear();
				foreach (var reply in due)
					reply();
			}
		}

		private static readonly List<Action> pending = new List<Action>();
		private static Replies replies;
		private static readonly Dictionary<string, string> data = new Dictionary<string, string>();
		private static readonly Dictionary<string, IDictionary<string, string>> players = new Dictionary<string, IDictionary<string, string>>();
		private static readonly Dictionary<string, List<Score>> boards = new Dictionary<string, List<Score>>();
		private static readonly Dictionary<string, List<string>> achievements = new Dictionary<string, List<string>>();

		/// <summary>Set by the host: every request fails while it is.</summary>
		public static bool Down;
		public static TimeSpan TimeLeftToReset;
		/// <summary>Set by the host: the settings the game reads at startup, by name.</summary>
		public static readonly Dictionary<string, string> StartupSettings = new Dictionary<string, string>();

		public static void Reset()
		{
			pending.Clear();
			data.Clear();
			players.Clear();
			boards.Clear();
			achievements.Clear();
			Down = false;
			TimeLeftToReset = TimeSpan.Zero;
			StartupSettings.Clear();
		}

		/// <summary>On the next frame: the work, which calls done, or done's failure.</summary>
		private static void Reply<T>(Action<bool, string, T> done, Action work)
		{
			if (replies == null)
				replies = new GameObject("GarvaRo replies").AddComponent<Replies>();
			pending.Add(delegate
			{
				if (Down || Application.internetReachability == NetworkReachability.NotReachable)
					done(false, "The server cannot be reached", default(T));
				else
					work();
			});
		}

		/// <summary>The user's saved data; a user with none is an error.</summary>
		public static void Read(string user, Action<bool, string, string> done)
		{
			Reply(done, delegate
			{
				string value;
				var found = data.TryGetValue(user, out value);
				done(found, found ? null : "No data for " + user, value);
			});
		}

		public static void Write(string user, string value, Action<bool, string, string> done)
		{
			Reply(done, delegate
			{
				data[user] = value;
				done(true, null, value);
			});
		}

		public static void Remove(string user, Action<bool, string, string> done)
		{
			Reply(done, () => done(data.Remove(user), null, null));
		}

		public static void AddPlayerInfo(string playerId, IDictionary<string, string> profile, Action<bool, string, string> done)
		{
			Reply(done, delegate
			{
				players[playerId] = profile;
				done(true, null, playerId);
			});
		}

		/// <summary>For the host: the profile recorded for the player, or null.</summary>
		public static IDictionary<string, string> PlayerInfo(string playerId)
		{
			return players.ContainsKey(playerId) ? players[playerId] : null;
		}

		/// <summary>For the host: the player's score and level on the leaderboard.</summary>
		public static void SetScore(string board, string playerId, int value, int level)
		{
			if (!boards.ContainsKey(board))
				boards[board] = new List<Score>();
			boards[board].RemoveAll(s => s.PlayerId == playerId);
			boards[board].Add(new Score { PlayerId = playerId, Value = value, Level = level });
			boards[board].Sort((a, b) => b.Value.CompareTo(a.Value));
			for (var i = 0; i < boards[board].Count; i++)
				boards[board][i].Rank = i;
		}

		/// <summary>The scores of those of the players who have one on the leaderboard.</summary>
		public static void GetScores(string board, string[] playerIds, Action<bool, string, List<Score>> done)
		{
			Reply(done, delegate
			{
				var scores = boards.ContainsKey(board) ? boards[board].FindAll(s => Array.IndexOf(playerIds, s.PlayerId) >= 0) : new List<Score>();
				done(true, null, scores);
			});
		}

		/// <summary>Also for the host, to give a player an achievement.</summary>
		public static void Unlock(string playerId, string achievementId, Action<bool, string, string> done)
		{
			Reply(done, delegate
			{
				if (!achievements.ContainsKey(playerId))
					achievements[playerId] = new List<string>();
				if (!achievements[playerId].Contains(achievementId))
					achievements[playerId].Add(achievementId);
				done(true, null, achievementId);
			});
		}

		/// <summary>The ids of the achievements the player has unlocked.</summary>
		public static void GetAchievements(string playerId, Action<bool, string, List<string>> done)
		{
			Reply(done, () => done(true, null, achievements.ContainsKey(playerId) ? new List<string>(achievements[playerId]) : new List<string>()));
		}

		public static void GetStartupSettings(Action<bool, string, Dictionary<string, string>> done)
		{
			Reply(done, () => done(true, null, new Dictionary<string, string>(StartupSettings)));
		}

		public static void GetTimeLeftToReset(Action<bool, string, TimeSpan> done)
		{
			Reply(done, () => done(true, null, TimeLeftToReset));
		}
	}
}
