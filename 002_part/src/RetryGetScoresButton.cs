/*
 * Hides the retry button on Awake and reloads the leaderboard when it is released. LoadLeaderboard
 * hides the button again, and a failed score request shows it.
 */
using UnityEngine;
	
public class RetryGetScoresButton : MonoBehaviour 
{
	private GUI3DButton button;
	
	private void Awake()
	{
		if (button == null) button = GetComponent<GUI3DButton>();
		button.SetVisible(false);
    }
	
	private void OnEnable()
	{
		if (button == null) button = GetComponent<GUI3DButton>();
		button.ReleaseEvent += OnRelease;
	}
	
	private void OnDisable()
	{
		if (button == null) button = GetComponent<GUI3DButton>();
		button.ReleaseEvent -= OnRelease;
	}

    private void OnRelease(GUI3DOnReleaseEvent evt)
    {
        MonoBehaviorSingletonGUI3D<LeaderboardGUI>.Instance.LoadLeaderboard();
    }
	
}
