/// <summary>
/// The rider of a run: its score, its inventory and what it has collected.
/// </summary>
public class Avatar
{
	public class AvatarScore
	{
		/// <summary>The distance ridden, in meters.</summary>
		public int Score;

		public int Highscore
		{
			get { return GameDataBase<GameData>.Instance.Highscore; }
		}
	}

	public class AvatarInventory
	{
		/// <summary>The revives of this run.</summary>
		public int resurrects;

		/// <summary>In gems: 1, doubling with each revive of the run.</summary>
		public int GetResurrectCost()
		{
			return 1 << resurrects;
		}
	}

	public class AvatarFlags
	{
		public int collectedBucks;
		public int collectedCoins;
	}

	public readonly AvatarScore score = new AvatarScore();
	public readonly AvatarInventory inventory = new AvatarInventory();
	public readonly AvatarFlags flags = new AvatarFlags();
}
