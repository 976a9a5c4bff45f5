/// <summary>
/// The player's progress and money.
/// </summary>
public class GameData : GameDataBase<GameData>
{
	public int Highscore
	{
		get { return GetInt("Highscore"); }
		set { SetInt("Highscore", value); }
	}

	public int GetHighscore()
	{
		return Highscore;
	}

	/// <summary>The game's level; a new player is at level 1.</summary>
	public int Level
	{
		get { return GetInt("Level") + 1; }
		set { SetInt("Level", value - 1); }
	}

	/// <summary>Gems, bought or earned.</summary>
	public int PlayerHardCash
	{
		get { return GetInt("PlayerHardCash"); }
		set { SetInt("PlayerHardCash", value); }
	}

	/// <summary>Skullies, collected on the slopes.</summary>
	public int PlayerSoftCash
	{
		get { return GetInt("PlayerSoftCash"); }
		set { SetInt("PlayerSoftCash", value); }
	}

	/// <summary>The stars earned towards the next level.</summary>
	public int XP
	{
		get { return GetInt("XP"); }
		set { SetInt("XP", value); }
	}

	/// <summary>The highest adrenaline bonus a run has reached.</summary>
	public int BestAdrenalineBonus
	{
		get { return GetInt("BestAdrenalineBonus"); }
		set { SetInt("BestAdrenalineBonus", value); }
	}

	/// <summary>1 when the reaper caught the rider at the end of the last run.</summary>
	public int LastRunCaught
	{
		get { return GetInt("LastRunCaught"); }
		set { SetInt("LastRunCaught", value); }
	}

	/// <summary>The sprints of the last run.</summary>
	public int LastRunSprints
	{
		get { return GetInt("LastRunSprints"); }
		set { SetInt("LastRunSprints", value); }
	}

	/// <summary>Bucks earned away from the game, not handed over yet.</summary>
	public int PendingEarnings
	{
		get { return GetInt("PendingEarnings"); }
		set { SetInt("PendingEarnings", value); }
	}
}
