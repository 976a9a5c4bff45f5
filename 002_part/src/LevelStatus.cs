/*
 * Shows the player's level, XP stars and active missions, refreshed once on the first frame after
 * each enable. The star bar used is the one in LevelBars whose star count equals the XP needed for
 * the current level. The previously used bar is reset before the new one plays its intro.
 */
using UnityEngine;

public class LevelStatus : MonoBehaviour
{
	[System.Serializable]
	public class LevelBar
	{
		public GUI3DTransition LevelBarPanel;
		public GUI3DTransition LevelTextPanel;
		public GUI3DObject[] Stars;
		public GUI3DObject[] DisabledStars;
		public GUI3DText Level;
	}

	public MissionGUI[] Missions;
	public LevelBar[] LevelBars;
	
	LevelBar currentLevelBar;
	bool firstUpdate;
	
	void OnEnable()
	{
		// Deferring the refresh to the first Update lets the managers it reads settle after
		// enable.
		firstUpdate = true;
	}
	
	void Update()
	{
		if(firstUpdate)
		{
			firstUpdate = false;
			Reset();
		}
	}
	
	void Reset()
	{
		RefreshLevel(LevelUpManager.Instance.CurrentLevel);
		
		if (Missions != null)
        {
            // Slots beyond the Missions array, and empty slots, are skipped.
            for (int i = 0; i < MissionsManager.Instance.GetActiveMissionsSlotsCount(); i++)
            {
                Mission m = MissionsManager.Instance.GetActiveMission(i);
				if(m != null && i < Missions.Length)
					Missions[i].UpdateMission(m);
            }			
        }
	}

    private void RefreshStars(int xp, int level)
    {
		// Star i is lit when i < xp. For example, a level needing 5 XP with 2 XP lights stars 0
		// and 1 and shows 2 to 4 as disabled.
		for(int i = 0; i < LevelUpManager.GetXPCountForLevel(level); i++)
		{
            if (i < xp)
            {
				currentLevelBar.Stars[i].SetVisible(true);
				currentLevelBar.DisabledStars[i].SetVisible(false);        
            }
            else
            {
				currentLevelBar.Stars[i].SetVisible(false);
				currentLevelBar.DisabledStars[i].SetVisible(true);        
            }
		}
    }

    private void RefreshLevel(int level)
    {
 		int count = LevelUpManager.GetXPCountForLevel(level);
		
		//someone else is active? => Hide it!
		if(currentLevelBar != null)
		{
			currentLevelBar.LevelBarPanel.StartOnEnable = false;
			currentLevelBar.LevelBarPanel.Reset();		
		}
		
		// If no bar has the matching star count, currentLevelBar keeps its previous value, and
		// that bar is reactivated below.
		for(int i = 0; i < LevelBars.Length; i++)
		{
			if (LevelBars[i].Stars.Length == count)
			{
				currentLevelBar = LevelBars[i];
				break;
			}	
		}
		
		//Activate the active
		if(currentLevelBar != null)
		{
			currentLevelBar.LevelBarPanel.StartOnEnable = true;
			currentLevelBar.LevelBarPanel.Reset();
			currentLevelBar.LevelBarPanel.StartIntroTransition();
			currentLevelBar.LevelTextPanel.Reset();
			currentLevelBar.LevelTextPanel.StartIntroTransition(true);
			currentLevelBar.Level.Text = level.ToString();
		}
		
		RefreshStars(LevelUpManager.Instance.CurrentXP, level);
    }
}
