using System;

/// <summary>
/// An achievement's state: completed on this device, submitted to the backend, and the failed
/// reports so far (attempt).
/// </summary>
public class GameAchievement
{
	public string identifier;
	public bool completed;
	public bool submitted;
	public int attempt;
	public bool isHidden;
	public float percentComplete;
	public DateTime lastReportedDate;

	public GameAchievement(string identifier)
	{
		this.identifier = identifier;
	}
}
