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
}
