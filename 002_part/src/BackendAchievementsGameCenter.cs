/*
 * Unity's Social API drives Game Center achievements, through one shared instance. An unlock
 * reports full progress, a load copies each IAchievement into a GameAchievement, and the dashboard
 * is Game Center's own screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Game Center's achievements.
/// </summary>
public class BackendAchievementsGameCenter : BackendAchievementsBase
{
	private static readonly BackendAchievementsGameCenter instance = new BackendAchievementsGameCenter();

	public static BackendAchievementsGameCenter GetInstance()
	{
		return instance;
	}

	public override void UnlockAchievement(string achievementId, SolnoLioCommandResult cb)
	{
		// 100.0 percent is full progress; on success cb gets an empty error.
		Social.ReportProgress(achievementId, 100.0, delegate(bool ok)
		{
			cb(ok, ok ? string.Empty : "Game Center did not take the achievement");
		});
	}

	public override void LoadAchievements(Action<bool, string, List<GameAchievement>> cb)
	{
		Social.LoadAchievements(delegate(IAchievement[] loaded)
		{
			List<GameAchievement> achs = new List<GameAchievement>();
			foreach (IAchievement a in loaded)
			{
				GameAchievement ach = new GameAchievement(a.id);
				ach.completed = a.completed;
				ach.isHidden = a.hidden;
				ach.percentComplete = (float)a.percentCompleted;
				ach.lastReportedDate = a.lastReportedDate;
				achs.Add(ach);
			}
			// This callback carries no failure flag, so cb always gets true and an empty error.
			cb(true, string.Empty, achs);
		});
	}

	public override void ShowDashboard()
	{
		Social.ShowAchievementsUI();
	}
}
