/// <summary>
/// The player's level and the stars (XP) earned towards the next one.
/// </summary>
public class LevelUpManager : MonoBehaviorSingleton<LevelUpManager>
{
	public int CurrentLevel
	{
		get { return GameDataBase<GameData>.Instance.Level; }
	}

	public int CurrentXP
	{
		get { return GameDataBase<GameData>.Instance.XP; }
	}

	/// <summary>The stars a level takes: 3, then 4 from level 5 and 5 from level 10.</summary>
	public static int GetXPCountForLevel(int level)
	{
		return level < 5 ? 3 : level < 10 ? 4 : 5;
	}

	/// <summary>Adds stars; each level's full count of them moves the player up a level.</summary>
	public void AddXP(int xp)
	{
		var data = GameDataBase<GameData>.Instance;
		data.XP += xp;
		while (data.XP >= GetXPCountForLevel(data.Level))
		{
			data.XP -= GetXPCountForLevel(data.Level);
			data.Level++;
		}
	}
}
