/// <summary>
/// The player's account: its game data is the same as GameDataBase&lt;GameData&gt;.Instance.
/// </summary>
public class PlayerAccount
{
	private static PlayerAccount instance;

	public static PlayerAccount Instance
	{
		get
		{
			if (instance == null)
				instance = new PlayerAccount();
			return instance;
		}
	}

	public static GameData GameData
	{
		get { return GameDataBase<GameData>.Instance; }
	}
}
