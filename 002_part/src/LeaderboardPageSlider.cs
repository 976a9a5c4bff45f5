using UnityEngine;

/// <summary>
/// A leaderboard page slider that hides the processing icon on refresh and clears queued picture
/// downloads when asked.
/// </summary>
public class LeaderboardPageSlider : GUI3DPooledPageSlider<LeaderboardScoreData, LeaderboardPage>
{
  	public override void OnRefresh()
	{
		MonoBehaviorSingletonGUI3D<LeaderboardGUI>.Instance.OnSlide();
	}
	
  	public override void OnPreRefresh()
	{
	}

    public void ClearQueue()
    {
        MonoBehaviorSingletonGUI3D<LeaderboardGUI>.Instance.ClearRequestQueue();
    }
}
