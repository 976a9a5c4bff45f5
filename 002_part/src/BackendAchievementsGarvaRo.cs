using System;
using System.Collections.Generic;
using GarvaRo;

/// <summary>
/// The logged-in player's achievements on the game's server.
/// </summary>
public class BackendAchievementsGarvaRo : BackendAchievementsBase
{
	private static readonly BackendAchievementsGarvaRo instance = new BackendAchievementsGarvaRo();

	public static BackendAchievementsGarvaRo GetInstance()
	{
		return instance;
	}

	public override void UnlockAchievement(string achievementId, SolnoLioCommandResult cb)
	{
		Server.Unlock(GamePlayer.PlayerId, achievementId, delegate(bool ok, string error, string id)
		{
			cb(ok, error);
		});
	}

	/// <summary>The server keeps the unlocked achievements: each comes back completed.</summary>
	public override void LoadAchievements(Action<bool, string, List<GameAchievement>> cb)
	{
		Server.GetAchievements(GamePlayer.PlayerId, delegate(bool ok, string error, List<string> ids)
		{
			List<GameAchievement> achs = new List<GameAchievement>();
			if (ok)
			{
				foreach (string id in ids)
				{
					GameAchievement ach = new GameAchievement(id);
					ach.completed = true;
					ach.percentComplete = 100.0f;
					achs.Add(ach);
				}
			}
			cb(ok, error, achs);
		});
	}

	/// <summary>The server has no screen of its own: the unlocked achievements are listed in the "Achievements" popup.</summary>
	public override void ShowDashboard()
	{
		Server.GetAchievements(GamePlayer.PlayerId, delegate(bool ok, string error, List<string> ids)
		{
			GUI3DPopupManager.Instance.ShowPopup("Achievements", ok ? string.Join("\n", ids.ToArray()) : error);
		});
	}
}
