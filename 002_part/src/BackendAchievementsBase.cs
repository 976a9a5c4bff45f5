/*
 * Achievement backends answer through callbacks: an unlock reports success and an error text, and
 * a load reports GameAchievement objects.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// A backend's achievements.
/// </summary>
public abstract class BackendAchievementsBase
{
	public abstract void UnlockAchievement(string achievementId, SolnoLioCommandResult cb);

	public abstract void LoadAchievements(Action<bool, string, List<GameAchievement>> cb);

	public abstract void ShowDashboard();
}
