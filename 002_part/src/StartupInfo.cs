using System;

/// <summary>
/// What the game learns from its server at startup.
/// </summary>
public class StartupInfo
{
	public TimeSpan timeLeftToResetLeaderboards = TimeSpan.MinValue;
	public bool interstitialsEnabled;
	/// <summary>Interstitials are video ads rather than Tapjoy placements.</summary>
	public bool useHeyZap;
	/// <summary>The mob open to join, or null.</summary>
	public FredMobData mobCurrent;
}
