/*
 * Shows the main-menu incentive popups once, on entering IncentivesState, and then moves on with
 * "GoMainMenu". Awake creates and initializes a DailyRewardMgr that is shared by the daily-reward
 * evaluator and that incentive's Params, then registers the incentives with IncentivesManager.
 * Update waits for the state. OnClose either follows an accepted incentive's transition or shows
 * the next pending one, so several popups can chain before the menu appears.
 */
using BravomexFB;
using UnityEngine;
using DangerousSports.GameButton;
using DangerousSports;

public class MainMenuIncentives : MonoBehaviour
{
	public string IncentivesState = "Incentives";

	private DailyRewardMgr dailyRewardManager;

	private bool firstUpdate = true;
	
	void Awake()
	{
		dailyRewardManager = new DailyRewardMgr();
		
		dailyRewardManager.InitDailyReward();
		
		IncentivesManager.AddIncentive(new Incentive(
			"OfferWallReward",
			null,
			0,
			0,
			0,
			0,
			"GettingReward",
			null,
			null,
			0,
			true,
			new TapjoyRewardEvaluator()));
		
		IncentivesManager.AddIncentive(new Incentive(
			"DailyReward",
			null,
			1,
			0,
			1,
			0,
			"DailyReward",
			null,
			null,
			0,
			true,
			new DailyRewardEvaluator(dailyRewardManager),
			new object[] { dailyRewardManager }));
		
		IncentivesManager.AddIncentive(new Incentive(
			"RateUs",
			null,
			2,
			0,
			1,
			0,
			"RateUs",
			null,
			null,
			0,
			true,
			new RateUsEvaluator(5, 1, 1)));
		
		IncentivesManager.AddIncentive(new Incentive(
			"PendingEarnings",
			null,
			0,
			0,
			0,
			0,
			"PendingEarnings",
			null,
			null,
			0,
			true,
			new PendingEarningsEvaluator()));
	
		// NewMob is registered only when startup info already holds a current mob at Awake; it is
		// the only incentive registered here with a transition, "GoMob".
		if (StartupInfoManager.StartupInfo != null && StartupInfoManager.StartupInfo.mobCurrent != null)
		{
			IncentivesManager.AddIncentive(new Incentive(
				"NewMob",
				null,
				21,
				1,
				0,
				0,
				"NewMobAvailable",
				null,
				null,
				0,
				true,
				new NewMobAvailableEvaluator(),
				new object[] { StartupInfoManager.StartupInfo.mobCurrent },
				"GoMob"));
		}
	}
	
	private void Update()
	{
		// Polls each frame until the transition manager reports IncentivesState, then acts once;
		// firstUpdate stays false afterwards, so re-entering the state later shows nothing.
		if (firstUpdate && MonoBehaviorSingleton<GUI3DManager>.Instance.TransitionManager.CurrentState == IncentivesState)
		{
			if (IncentivesManager.CheckForIncentive())
			{
				IncentivesManager.ShowCurrentIncentive(new GUI3DPopupManager.OnCloseCallback(OnClose));
			}
			else
			{
				MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoMainMenu", false);
			}
			
			firstUpdate = false;
		}
	}
	
	private void OnClose(GUI3DPopupManager.PopupResult res)
	{
		if (res == GUI3DPopupManager.PopupResult.Ok &&
			IncentivesManager.LastIncentive != null &&
			IncentivesManager.LastIncentive.TransitionToExecute != null)
		{
			// These targets are reached by running "GoMainMenu" first and then the target
			// transition, so the main menu sits beneath them; other transitions run directly with
			// the incentive's end callback.
			if (IncentivesManager.LastIncentive.TransitionToExecute == "GoMob")
			{
				MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoMainMenu", false);
				MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoMob", true);
			}
			else if (IncentivesManager.LastIncentive.TransitionToExecute == "GoVersus")
			{
				MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoMainMenu", false);
				MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoVersus", true);
			}
			else if (IncentivesManager.LastIncentive.TransitionToExecute == "GoVersusPendingMatchesList")
			{
				MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoMainMenu", false);
				MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoVersusPendingMatchesList", true);
			}
			else
			{
			MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition(IncentivesManager.LastIncentive.TransitionToExecute, IncentivesManager.LastIncentive.TransitionEndCallback);
			}
		}
		else if (IncentivesManager.CheckForIncentive())
		{
			IncentivesManager.ShowCurrentIncentive(new GUI3DPopupManager.OnCloseCallback(OnClose));
		}
		else
		{
			MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoMainMenu", false);
		}
	}
}
