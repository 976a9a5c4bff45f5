/*
 * Tracks the local state of each configured achievement and sends unlocks to the achievements
 * backend one at a time. Awake builds achList from achievementsIds. UnlockAchievement marks an
 * entry completed, then either saves a PlayerPrefs key when the service is down or arms
 * checkAchQueue. Update polls the queue in real time and, when the service is available, sends the
 * first completed, unsubmitted entry that has fewer than MAX_ATTEMPS tries. onAchReportedInternal
 * records the outcome and re-arms the queue on success so the next entry goes. LoadAchievements
 * merges server state into local entries and re-arms the same scan.
 */
using UnityEngine;
using System.Collections.Generic;

public class SolnoLioAchievements : MonoBehaviour {
	private const float CHECK_EVERY_SECS = 2;
	/// <summary>
	/// An entry is retried only while attempt is below 5. On the fifth failure
	/// onAchReportedInternal deletes its PlayerPrefs key, and Update skips the entry from then on.
	/// </summary>
	private const int   MAX_ATTEMPS = 5;
	
	public static SolnoLioAchievements Instance;
	
	public string[] achievementsIds;
	
	protected Dictionary<string, GameAchievement> achList; 
	
	private SolnoLioCommandResult cmdResult;
	private SolnoLioCommandResult cmdLoadAchsResult;
	
	private float  accumTime;
	private bool   checkAchQueue;
	/// <summary>
	/// The one entry awaiting a backend reply. onAchReportedInternal reads it and then clears it to
	/// null.
	/// </summary>
	private GameAchievement sendingAch;
	private float     lastTime;
		
	// Use this for initialization
	void Awake () {
		Instance = this;
		
		achList = new Dictionary<string, GameAchievement>();
		// Dictionary.Add throws on a duplicate id, so every entry in achievementsIds must be
		// distinct.
		for(int i=0; i<achievementsIds.Length; i++)
		{
			achList.Add(achievementsIds[i], new GameAchievement(achievementsIds[i]));
		}
		
		// realtimeSinceStartup ignores Time.timeScale, so the queue timer keeps running while the
		// game is paused.
		lastTime = Time.realtimeSinceStartup;
	}
	
	// Update is called once per frame
	void Update () {
		float delta = Time.realtimeSinceStartup - lastTime;
		lastTime = Time.realtimeSinceStartup;
		
		if (SolnoLioLeaderboardsAndAchievementsBackEnd.GetBackendBase() != null)
		{
			if (checkAchQueue)
			{
				accumTime += delta;
				// The test is strictly greater than. A preset accumTime of 2 therefore fires on
				// the next Update with any positive delta.
				if (accumTime > CHECK_EVERY_SECS)
				{
					accumTime = 0;
					if (SolnoLioLeaderboardsAndAchievementsBackEnd.GetBackendBase().IsServiceAvailable())
					{
						// The flag is cleared before the scan, and only the success path of
						// onAchReportedInternal sets it again. A failed send waits until another
						// unlock or load arms the queue.
						checkAchQueue = false;
						Debug.Log("[SolnoLio] Will check for pending achievements to send to the backend...");
						foreach(KeyValuePair<string, GameAchievement> pair in achList)
						{
							GameAchievement ach = pair.Value;
							if (ach.completed && !ach.submitted && ach.attempt < MAX_ATTEMPS)
							{
								sendingAch = ach;
								SolnoLioLeaderboardsAndAchievementsBackEnd.GetBackendAchievements().UnlockAchievement(ach.identifier, onAchReportedInternal);
								// Only one achievement is in flight per scan. The break leaves the
								// others for later scans.
								break;
							}
						}
						// cmdResult is answered with true once the scan has run, whether or not a
						// send started. If the backend reply comes later, onAchReportedInternal
						// finds cmdResult already null.
						if (cmdResult != null) {
							cmdResult(true, string.Empty);
							cmdResult = null;
						}
						
						Debug.Log("[SolnoLio] Send of pending achievements finished");
					}
	
				}
			}
			
		}
		
		
	}
	
	public void LoadPendingsFromLocal()
	{
		LoadPendingsFromLocal(GamePlayer.PlayerName);
	}
	
	/// <summary>
	/// Rebuilds the local flags from PlayerPrefs keys of the form
	/// user:&lt;player&gt;:ach:&lt;id&gt;. submitted becomes true only for a stored value of 1. A
	/// missing key, or the 0 this class saves, sets it to false.
	/// </summary>
	public void LoadPendingsFromLocal(string playerName)
	{
		for(int i=0; i<achievementsIds.Length; i++)
		{
			GameAchievement ach = GetAchievementByIdx(i);
			if (ach != null)
			{
				string key = string.Format("user:{0}:ach:{1}", playerName, ach.identifier);
				ach.submitted = (PlayerPrefs.GetInt(key, 0) == 1) ? true : false;
				// A saved key marks an unlock made offline and not yet sent, so it is completed.
				ach.completed |= PlayerPrefs.HasKey(key);
			}
		}
	}
	
	public GameAchievement GetAchievementById(string id)
	{
		if (achList != null && achList.ContainsKey(id))
		{
			return achList[id];
		}
		return null;
	}
	
	public GameAchievement GetAchievementByIdx(int idx)
	{
		return GetAchievementById(GetAchievementIdByIdx(idx));
	}

	public string GetAchievementIdByIdx(int idx)
	{
		// An idx outside 0..achievementsIds.Length-1 throws IndexOutOfRangeException.
		// GetAchievementByIdx passes idx straight through.
		return achievementsIds[idx];
	}
	
	public int GetAchievementIdx(string id)
	{
		// Linear scan by exact string match. It returns the first match, or -1 when the id is
		// absent.
		for(int i=0; i<achievementsIds.Length; i++)
		{
			if (achievementsIds[i] == id)
			{
				return i;
			}
		}
		return -1;
	}
	
	public void LoadAchievements(SolnoLioCommandResult cmdLoadAchsResult)
	{
		// A later call replaces this callback, so only the most recent caller hears the result.
		this.cmdLoadAchsResult = cmdLoadAchsResult;
		// Expects a backend base to exist when called.
		if (SolnoLioLeaderboardsAndAchievementsBackEnd.GetBackendBase().IsServiceAvailable())
		{
			SolnoLioLeaderboardsAndAchievementsBackEnd.GetBackendAchievements().LoadAchievements(onAchLoadingFinish);
		}
		else
		{
			if (cmdLoadAchsResult != null) cmdLoadAchsResult(false, "[SolnoLio] No service available");
		}
	}
	
	public bool HasAchievement(string achName)
	{
		GameAchievement ach = GetAchievementById(achName);
		if (ach != null)
		{
			return ach.completed;
		}
		
		
		
		return false;
	}

	public void UnlockAchievement(string achName, SolnoLioCommandResult cmdFinish)
	{
		// When the backend is disabled, the method returns without ever invoking cmdFinish.
		if(!SolnoLioLeaderboardsAndAchievementsBackEnd.IsEnabled())
			return;
		
		GameAchievement ach = GetAchievementById(achName);
		if (ach != null)
		{
			// Proceeds unless the entry is both completed and submitted. Re-unlocking an unsent
			// entry refreshes its date and queues it again.
			if (!ach.completed || !ach.submitted)
			{
				ach.completed = true;
				ach.percentComplete = 100.0f;
				ach.submitted = false;
				ach.lastReportedDate = System.DateTime.Now;
				if (!SolnoLioLeaderboardsAndAchievementsBackEnd.GetBackendBase().IsServiceAvailable())
				{
					Debug.Log("[SolnoLio] UnlockAchievement. The backend service is not available. Send it later");
					string key = string.Format("user:{0}:ach:{1}", GamePlayer.PlayerName, ach.identifier);
					// Saving 0 marks the entry as pending. LoadPendingsFromLocal later turns the
					// key back into a completed, unsubmitted entry, and cmdFinish reports true
					// even though nothing was sent.
					PlayerPrefs.SetInt(key, 0);
					if (cmdFinish != null) cmdFinish(true, string.Empty);
				}
				else
				{
					accumTime = CHECK_EVERY_SECS; // force to check ASAP
					checkAchQueue = true;
					// cmdFinish waits for the next scan. A second unlock before that scan replaces
					// the first caller's callback.
					cmdResult = cmdFinish;
				}
			}
			else
			{
				Debug.Log(string.Format("[SolnoLio] The achievement {0} was already sent to the backend", ach.identifier));
				if (cmdFinish != null) cmdFinish(true, string.Empty);
			}
		}
		else
		{
			// An unknown id only logs; cmdFinish is never called.
			Debug.LogError(string.Format("[SolnoLio] Cannot find the specified achievement: {0}", achName));
		}
	}
	
	private void onAchReportedInternal(bool finishOk, string error)
	{
		if (finishOk)
		{
			if (sendingAch != null)
			{
				sendingAch.submitted = true;
				string key = string.Format("user:{0}:ach:{1}", GamePlayer.PlayerName, sendingAch.identifier);
				PlayerPrefs.DeleteKey(key);
				checkAchQueue = true;
				
				Debug.Log(string.Format("[SolnoLio] The achievement {0} was submitted to the server", sendingAch.identifier));
			}
		}
		else
		{
			Debug.Log(string.Format("[SolnoLio] The achievement {0} cannot be submitted to the server. Saved to do it later.", sendingAch.identifier));
			if (sendingAch != null)
			{
				// Example: failures 1 to 4 keep the key at 0. The fifth failure reaches
				// MAX_ATTEMPS and deletes the key, so after a restart the entry is no longer
				// restored as pending.
				sendingAch.attempt++;
				string key = string.Format("user:{0}:ach:{1}", GamePlayer.PlayerName, sendingAch.identifier);
				if (sendingAch.attempt == MAX_ATTEMPS)
				{
					PlayerPrefs.DeleteKey(key);
				}
				else
				{
					PlayerPrefs.SetInt(key, 0);
				}
			}
		}
		sendingAch = null;
		
		if (cmdResult != null) cmdResult(finishOk, error);
		
	}
	
	private void onAchLoadingFinish(bool finishOk, string error, List<GameAchievement> gameAchs)
	{
		if (!finishOk)
		{
			Debug.LogWarning("[SolnoLio] Cannot load achievements form backend");
		}
		else
		{
			if (gameAchs != null)
			{
				for(int i=0; i<gameAchs.Count; i++)
				{
					GameAchievement sa = gameAchs[i]; //server achievement
					// An identifier missing from achievementsIds gives null and is skipped.
					GameAchievement la = GetAchievementById(gameAchs[i].identifier); //local achievement
					
					if (sa != null && la != null)
					{
						if (sa.completed && !la.completed && !la.submitted)
						{
							string key = string.Format("user:{0}:ach:{1}", GamePlayer.PlayerName, la.identifier);
							PlayerPrefs.DeleteKey(key);
						}
						
						la.isHidden = sa.isHidden;
						// The server state overwrites the local one, except that a completed but
						// unsent local unlock stays completed, so the scan below sends it.
						la.completed = sa.completed || la.completed && !la.submitted;
						la.lastReportedDate = sa.lastReportedDate;
						la.percentComplete = sa.percentComplete;
					}
				}
				
				// Re-arms the scan even when nothing was merged, so pending local unlocks are sent
				// after a load.
				accumTime = CHECK_EVERY_SECS; // force to check ASAP
				checkAchQueue = true;
			}
		}
		
		
		// Called on both outcomes. On success it runs after the merge has finished.
		if (cmdLoadAchsResult != null) cmdLoadAchsResult(finishOk, error);
	}
	
	public void ShowDashboard()
	{
		SolnoLioLeaderboardsAndAchievementsBackEnd.GetBackendAchievements().ShowDashboard();
	}
	
}
