using UnityEngine;

/// <summary>
/// Game Center: available once the local player has signed in.
/// </summary>
public class BackendGameCenter : BackendBase
{
	private static readonly BackendGameCenter instance = new BackendGameCenter();

	public static BackendGameCenter GetInstance()
	{
		return instance;
	}

	public override bool IsServiceAvailable()
	{
		return Social.localUser.authenticated;
	}
}
