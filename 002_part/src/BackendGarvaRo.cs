using UnityEngine;

/// <summary>
/// The game's server: its leaderboards and achievements are the logged-in player's, so it is
/// available online once the player is known.
/// </summary>
public class BackendGarvaRo : BackendBase
{
	private static readonly BackendGarvaRo instance = new BackendGarvaRo();

	public static BackendGarvaRo GetInstance()
	{
		return instance;
	}

	public override bool IsServiceAvailable()
	{
		return Application.internetReachability != NetworkReachability.NotReachable && !string.IsNullOrEmpty(GamePlayer.PlayerId);
	}
}
