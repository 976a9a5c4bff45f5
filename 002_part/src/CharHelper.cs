using GUI3D;

/// <summary>
/// The rider of the run under way, while the scene has its GameLogic.
/// </summary>
public static class CharHelper
{
	public static bool Available
	{
		get { return MonoBehaviorSingleton<GameLogic>.IsAvailable(); }
	}

	public static Avatar GetAvatar()
	{
		return Available ? MonoBehaviorSingleton<GameLogic>.Instance.Avatar : null;
	}

	/// <summary>Null when no run is under way.</summary>
	public static Avatar.AvatarFlags GetAvatarFlags()
	{
		return Available ? GetAvatar().flags : null;
	}
}
