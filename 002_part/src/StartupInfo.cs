using System;

/// <summary>
/// What the game learns from its server at startup.
/// </summary>
public class StartupInfo
{
	public TimeSpan timeLeftToResetLeaderboards = TimeSpan.MinValue;
}
