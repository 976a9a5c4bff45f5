/// <summary>
/// A mob: the distance a run must reach to win, and its qualification, the won runs it takes
/// (QualifObjective) and those won so far (QualifCurrent), with its reward.
/// </summary>
public class FredMobData : FredMobRewardData
{
	public int Objective;
	public int QualifCurrent;
	public int QualifObjective;
}
