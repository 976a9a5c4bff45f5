using System;
using System.Collections.Generic;
using UnityEngine;

namespace BravomexFB
{
	/// <summary>
	/// The incentives each scene offers, as its scripts add them. CheckForIncentive picks the one
	/// to show: the first of the loaded scene's, by priority (lowest number first, then the order
	/// added), whose limits allow it and whose evaluator holds. What has been shown is counted in
	/// PlayerPrefs per session, per day, ever and by run.
	/// </summary>
	public static class IncentivesManager
	{
		private static readonly Dictionary<string, List<Incentive>> scenes = new Dictionary<string, List<Incentive>>();
		private static Incentive current;

		public static Incentive LastIncentive { get; private set; }

		private static List<Incentive> Incentives
		{
			get
			{
				if (!scenes.ContainsKey(Application.loadedLevelName))
					scenes[Application.loadedLevelName] = new List<Incentive>();
				return scenes[Application.loadedLevelName];
			}
		}

		/// <summary>A second incentive with the same id takes the place of the first.</summary>
		public static void AddIncentive(Incentive incentive)
		{
			var incentives = Incentives;
			incentives.RemoveAll(i => i.Id == incentive.Id);
			var index = incentives.FindIndex(i => i.Priority > incentive.Priority);
			incentives.Insert(index < 0 ? incentives.Count : index, incentive);
		}

		public static bool CheckForIncentive()
		{
			current = Incentives.Find(i => Allowed(i) && i.Evaluator.Evaluate());
			return current != null;
		}

		/// <summary>
		/// Opens the chosen incentive's popup with its text, title and params, and counts it shown.
		/// </summary>
		public static void ShowCurrentIncentive(GUI3DPopupManager.OnCloseCallback onClose)
		{
			var incentive = current;
			current = null;
			LastIncentive = incentive;
			if (incentive == null)
				return;
			foreach (var count in new[] { Session(), Today(), "Ever" })
				PlayerPrefs.SetInt(Key(incentive, count), PlayerPrefs.GetInt(Key(incentive, count), 0) + 1);
			PlayerPrefs.SetInt(Key(incentive, "AtPlay"), ConfigParams.Instance.PlaysCount);
			incentive.Evaluator.OnShown();
			GUI3DPopupManager.Instance.ShowPopup(incentive.PopupName, incentive.Text, incentive.Title, onClose, incentive.PopupParams);
		}

		private static bool Allowed(Incentive incentive)
		{
			var plays = ConfigParams.Instance.PlaysCount;
			return incentive.Enabled
				&& (incentive.MaxPerSession == 0 || PlayerPrefs.GetInt(Key(incentive, Session()), 0) < incentive.MaxPerSession)
				&& (incentive.MaxPerDay == 0 || PlayerPrefs.GetInt(Key(incentive, Today()), 0) < incentive.MaxPerDay)
				&& (!incentive.ShowOnce || PlayerPrefs.GetInt(Key(incentive, "Ever"), 0) == 0)
				&& (!PlayerPrefs.HasKey(Key(incentive, "AtPlay")) || plays - PlayerPrefs.GetInt(Key(incentive, "AtPlay")) >= incentive.PlaysBetween)
				&& plays >= incentive.MinPlays
				&& (incentive.RequiredShownId == null || PlayerPrefs.GetInt("Incentive." + incentive.RequiredShownId + ".Ever", 0) > 0);
		}

		private static string Key(Incentive incentive, string count)
		{
			return "Incentive." + incentive.Id + "." + count;
		}

		private static string Session()
		{
			return "Session" + ConfigParams.Instance.sessionsCount;
		}

		private static string Today()
		{
			return "Day" + DateTime.Now.ToString("yyyyMMdd");
		}
	}
}
