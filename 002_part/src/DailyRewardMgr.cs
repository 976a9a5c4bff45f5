using System;
using UnityEngine;

namespace DangerousSports.GameButton
{
	/// <summary>
	/// The daily reward: the first visit of a day has one due, worth 100 skullies a day of the
	/// streak of days in a row (up to five); a missed day starts the streak again.
	/// </summary>
	public class DailyRewardMgr
	{
		public bool IsRewardDue { get; private set; }
		/// <summary>The day of the streak the due reward is for.</summary>
		public int Day { get; private set; }

		public void InitDailyReward()
		{
			var today = DateTime.Today;
			var last = PlayerPrefs.GetString("DailyReward.Last", "");
			IsRewardDue = last != today.ToString("yyyyMMdd");
			Day = last == today.AddDays(-1).ToString("yyyyMMdd") ? Math.Min(5, PlayerPrefs.GetInt("DailyReward.Day", 0) + 1) : 1;
		}

		public void CollectReward()
		{
			if (!IsRewardDue)
				return;
			GameDataBase<GameData>.Instance.PlayerSoftCash += 100 * Day;
			PlayerPrefs.SetString("DailyReward.Last", DateTime.Today.ToString("yyyyMMdd"));
			PlayerPrefs.SetInt("DailyReward.Day", Day);
			IsRewardDue = false;
		}
	}
}
