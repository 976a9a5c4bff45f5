/*
 * Handles entry into IncentivesState: shows at most one ad or registered incentive popup, then
 * moves on with the "GoNext" transition. Start registers the popups with IncentivesManager and
 * subscribes OnChangeState to the transition manager's state changes. OnChangeState chooses a
 * branch, using MustShowInterstitial to compare play and level counters against the values stored
 * at the last interstitial. The close callbacks (OnVideoClose, OnInterstitialClose, OnClose) or
 * the Update timeout then end the flow with a transition. An accepted incentive whose transition
 * is "GoShop" carries one of the Switch tabs handlers, which opens a specific shop tab once that
 * transition ends.
 */
using System.Linq;
using BravomexFB;
using UnityEngine;
using DangerousSports.GameButton;
using DangerousSports;

public class InGameIncentives : MonoBehaviour
{
	/// <summary>
	/// Name of the state whose entry starts the incentive check; OnChangeState compares it by exact
	/// string equality.
	/// </summary>
	public string IncentivesState = string.Empty;
	
	private const int PRIORITY_UNIQUE = 1;
	private const int PRIORITY_MISSION = 2;
	private const int PRIORITY_INTERSTICIAL = 3;
	private const int PRIORITY_LOCATION = 4;
	/// <summary>
	/// An interstitial becomes due when at least PLAYS_COUNT_FOR_INTERSTITIAL plays have passed
	/// since the stored baseline, or when the level changes at or above LEVEL_FOR_INTERSTITIAL.
	/// </summary>
	private const int LEVEL_FOR_INTERSTITIAL = 5;
	private const int PLAYS_COUNT_FOR_INTERSTITIAL = 5;

	/// <summary>
	/// Seconds of real time that Update waits for the interstitial's close callback before giving
	/// up and continuing.
	/// </summary>
	private const float TimeOut = 5;
	
	private int count;
	
	/// <summary>
	/// Baselines taken in Start and moved only when MustShowInterstitial returns true, so they
	/// measure progress since the last interstitial rather than totals.
	/// </summary>
	private int lastLevel = 0;
	private int playsCount = 0;
	
	/// <summary>
	/// Previous state seen by OnChangeState, used to detect coming back from "Shop".
	/// </summary>
	private string lastState = string.Empty;
	/// <summary>
	/// Set only between ShowFullScreenAd and either OnInterstitialClose or the Update timeout;
	/// whichever clears it first is the one that advances the flow.
	/// </summary>
	private bool waitingInterstitial = false;
	private float lastTime;
	
	void Start()
	{
		// Every state change reaches OnChangeState, but only entries into IncentivesState do any
		// work; all of them update lastState.
		MonoBehaviorSingleton<GUI3DManager>.Instance.TransitionManager.OnChangeState += OnChangeState;
		
		// Unique incentives
		
		IncentivesManager.AddIncentive(new Incentive(
			"HowToUseMagnet",
			null,
			PRIORITY_UNIQUE,
			1,
			1,
			0,
			"InfoPopup",
			GUI3DLocalization.Instance.GetText("Popups", "HowToUseMagnetTitle", "!BAD_TEXT!"),
			GUI3DLocalization.Instance.GetText("Popups", "HowToUseMagnet", "!BAD_TEXT!"),
			0,
			true,
			new ShopItemUpgradeLevelEvaluator(106, 1, 1),
			new object[] { "ShopHDIcons", "Magnet" },
			null,
			null,
			true));
		
		// Matches the { atlas, image, scale } layout that InfoPopup reads from popup Params; the
		// 0.5f scale turns a 200x100 icon into 100x50.
		IncentivesManager.AddIncentive(new Incentive(
			"AdrenalineBonusExplanation",
			null,
			PRIORITY_UNIQUE,
			1,
			0,
			0,
			"InfoPopup",
			GUI3DLocalization.Instance.GetText("Popups", "AdrenalineBonusExplanationTitle", "!BAD_TEXT!"),
			GUI3DLocalization.Instance.GetText("Popups", "AdrenalineBonusExplanation", "!BAD_TEXT!"),
			0,
			true,
			new AdrenalineBonusCapEvaluator(3, 3),
			new object[] { "Objects", "BonusCap_Icon", 0.5f },
			null,
			null,
			true));
		
		// The last two arguments pair the "GoShop" transition with a Switch tabs handler; OnClose
		// runs them only when the popup closes with Ok.
		IncentivesManager.AddIncentive(new Incentive(
			"LotsOfSkullies",
			null,
			PRIORITY_UNIQUE,
			1,
			1,
			0,
			"InfoPopup",
			GUI3DLocalization.Instance.GetText("Popups", "LotsOfSkulliesTitle", "!BAD_TEXT!"),
			GUI3DLocalization.Instance.GetText("Popups", "LotsOfSkullies", "!BAD_TEXT!"),
			0,
			true,
			new LotsOfSkulliesEvaluator(2000, false),
			new object[] { "MainMenu_Icons", "Shop" },
			"GoShop",
			OnShopTransitionEndSwitchToTabWithSomethingToBuyInSkullies));
		
		IncentivesManager.AddIncentive(new Incentive(
			"LotsOfBucks",
			null,
			PRIORITY_UNIQUE,
			1,
			1,
			0,
			"InfoPopup",
			GUI3DLocalization.Instance.GetText("Popups", "LotsOfBucksTitle", "!BAD_TEXT!"),
			GUI3DLocalization.Instance.GetText("Popups", "LotsOfBucks", "!BAD_TEXT!"),
			0,
			true,
			new LotsOfSkulliesEvaluator(5, true),
			new object[] { "Objects", "Hard_Cash_Icon" },
			"GoShop",
			OnShopTransitionEndSwitchToTabWithSomethingToBuyInBucks));
		
		IncentivesManager.AddIncentive(new Incentive(
			"LeaveGrimmyBehind",
			null,
			PRIORITY_UNIQUE,
			1,
			0,
			0,
			"InfoPopup",
			GUI3DLocalization.Instance.GetText("Popups", "LeaveGrimmyBehindTitle", "!BAD_TEXT!"),
			GUI3DLocalization.Instance.GetText("Popups", "LeaveGrimmyBehind", "!BAD_TEXT!"),
			0,
			true,
			new LeaveGrimmyBehindEvaluator(),
			new object[] { "Hints", "Icon_Speed" }));
		
		IncentivesManager.AddIncentive(new Incentive(
			"SprintIncentive",
			null,
			PRIORITY_UNIQUE,
			1,
			0,
			0,
			"InfoPopup",
			GUI3DLocalization.Instance.GetText("Popups", "SprintIncentiveTitle", "!BAD_TEXT!"),
			GUI3DLocalization.Instance.GetText("Popups", "SprintIncentive", "!BAD_TEXT!"),
			0,
			true,
			new SprintIncentiveEvaluator(),
			new object[] { "Hints", "Icon_Speed" }));
		
		IncentivesManager.AddIncentive(new Incentive(
			"BuySkullyMultiplier",
			null,
			PRIORITY_UNIQUE,
			1,
			1,
			0,
			"InfoPopup",
			GUI3DLocalization.Instance.GetText("Popups", "BuySkullyMultiplierTitle", "!BAD_TEXT!"),
			GUI3DLocalization.Instance.GetText("Popups", "BuySkullyMultiplier", "!BAD_TEXT!"),
			0,
			true,
			new ShopItemUpgradeLevelEvaluator(110, 0, 0, true),
			new object[] { "ShopHDIcons", "SkullyUpgrade" },
			"GoShop",
			OnShopTransitionEndSwitchToSkullyMultiplier));
		
		IncentivesManager.AddIncentive(new Incentive(
			"ChangeDifficultyIncentive",
			null,
			PRIORITY_UNIQUE,
			1,
			1,
			0,
			"InfoPopup",
			GUI3DLocalization.Instance.GetText("Popups", "ChangeDifficultyIncentiveTitle", "!BAD_TEXT!"),
			GUI3DLocalization.Instance.GetText("Popups", "ChangeDifficultyIncentive", "!BAD_TEXT!"),
			0,
			true,
			new ChangeDifficultyEvaluator(),
			new object[] { "InGameMenu", "Difficulty" }));
		
		// Mission incentives
		
		IncentivesManager.AddIncentive(new Incentive(
			"TagMission",
			null,
			PRIORITY_MISSION,
			1,
			1,
			3,
			"InfoPopup",
			GUI3DLocalization.Instance.GetText("Popups", "TaggedMissionTitle", "!BAD_TEXT!"),
			GUI3DLocalization.Instance.GetText("Popups", "TaggedMission", "!BAD_TEXT!"),
			0,
			true,
			new TagMissionEvaluator(),
			new object[] { "Objects", "Tagged_Mission" }));
		
		// The evaluator's item id 103 is the same id that OnShopTransitionEndSwitchToSnowball
		// opens, so each mission's id and its tab handler must change together.
		IncentivesManager.AddIncentive(new Incentive(
			"SnowballMission",
			null,
			PRIORITY_MISSION,
			1,
			1,
			0,
			"InfoPopup",
			GUI3DLocalization.Instance.GetText("Popups", "SnowballMissionTitle", "!BAD_TEXT!"),
			GUI3DLocalization.Instance.GetText("Popups", "SnowballMission", "!BAD_TEXT!"),
			0,
			true,
			new ShopItemUpgradeLevelMissionEvaluator(103, 0, 3, null, VehicleType.Snowball),
			new object[] { "ShopHDIcons", "Snowball" },
			"GoShop",
			OnShopTransitionEndSwitchToSnowball));
		
		IncentivesManager.AddIncentive(new Incentive(
			"SnowmobileMission",
			null,
			PRIORITY_MISSION,
			1,
			1,
			0,
			"InfoPopup",
			GUI3DLocalization.Instance.GetText("Popups", "SnowmobileMissionTitle", "!BAD_TEXT!"),
			GUI3DLocalization.Instance.GetText("Popups", "SnowmobileMission", "!BAD_TEXT!"),
			0,
			true,
			new ShopItemUpgradeLevelMissionEvaluator(104, 0, 3, null, VehicleType.Snowmobile),
			new object[] { "ShopHDIcons", "Snowmobile" },
			"GoShop",
			OnShopTransitionEndSwitchToSnowmobile));
		
		IncentivesManager.AddIncentive(new Incentive(
			"JetpackMission",
			null,
			PRIORITY_MISSION,
			1,
			1,
			0,
			"InfoPopup",
			GUI3DLocalization.Instance.GetText("Popups", "JetpackMissionTitle", "!BAD_TEXT!"),
			GUI3DLocalization.Instance.GetText("Popups", "JetpackMission", "!BAD_TEXT!"),
			0,
			true,
			new ShopItemUpgradeLevelMissionEvaluator(101, 0, 3, null, VehicleType.Jetpack),
			new object[] { "ShopHDIcons", "Jetpack" },
			"GoShop",
			OnShopTransitionEndSwitchToJetpack));
		
		IncentivesManager.AddIncentive(new Incentive(
			"SkulliesMission",
			null,
			PRIORITY_MISSION,
			1,
			1,
			0,
			"InfoPopup",
			GUI3DLocalization.Instance.GetText("Popups", "SkulliesMissionTitle", "!BAD_TEXT!"),
			GUI3DLocalization.Instance.GetText("Popups", "SkulliesMission", "!BAD_TEXT!"),
			0,
			true,
			new ShopItemUpgradeLevelMissionEvaluator(106, 0, 3, new MissionType[] { MissionType.CollectSkullies, MissionType.CollectSkulliesCombo, MissionType.CollectSkulliesOnAir, MissionType.CollectSkulliesTreasureCave }),
			new object[] { "ShopHDIcons", "Magnet" },
			"GoShop",
			OnShopTransitionEndSwitchToMagnet));
		
		IncentivesManager.AddIncentive(new Incentive(
			"LuckyBreakMission",
			null,
			PRIORITY_MISSION,
			1,
			1,
			0,
			"InfoPopup",
			GUI3DLocalization.Instance.GetText("Popups", "LuckyBreakMissionTitle", "!BAD_TEXT!"),
			GUI3DLocalization.Instance.GetText("Popups", "LuckyBreakMission", "!BAD_TEXT!"),
			0,
			true,
			new ShopItemUpgradeLevelMissionEvaluator(108, 0, 3, new MissionType[] { MissionType.GetLuckyBreak }),
			new object[] { "ShopHDIcons", "Luck" },
			"GoShop",
			OnShopTransitionEndSwitchToLuckyBreak));
		
		IncentivesManager.AddIncentive(new Incentive(
			"WarpMission",
			null,
			PRIORITY_MISSION,
			1,
			1,
			0,
			"InfoPopup",
			GUI3DLocalization.Instance.GetText("Popups", "WarpMissionTitle", "!BAD_TEXT!"),
			GUI3DLocalization.Instance.GetText("Popups", "WarpMission", "!BAD_TEXT!"),
			0,
			true,
			new ShopItemUpgradeLevelMissionEvaluator(105, 0, 3, new MissionType[] { MissionType.TravelDistanceWarp }),
			new object[] { "ShopHDIcons", "WArp" },
			"GoShop",
			OnShopTransitionEndSwitchToWarp));
		
		IncentivesManager.AddIncentive(new Incentive(
			"BuyShieldsMission",
			null,
			PRIORITY_MISSION,
			1,
			1,
			0,
			"InfoPopup",
			GUI3DLocalization.Instance.GetText("Popups", "BuyShieldsMissionTitle", "!BAD_TEXT!"),
			GUI3DLocalization.Instance.GetText("Popups", "BuyShieldsMission", "!BAD_TEXT!"),
			0,
			true,
			new ShopItemAmountMissionEvaluator(200, 0, 0, new MissionType[] { MissionType.NearMiss, MissionType.TrapTriggered, MissionType.UseShield }),
			new object[] { "ShopHDIcons", "Shield" },
			"GoShop",
			OnShopTransitionEndSwitchToShield));
		
		IncentivesManager.AddIncentive(new Incentive(
			"BuyEarlyStartMission",
			null,
			PRIORITY_MISSION,
			1,
			1,
			0,
			"InfoPopup",
			GUI3DLocalization.Instance.GetText("Popups", "BuyEarlyStartMissionTitle", "!BAD_TEXT!"),
			GUI3DLocalization.Instance.GetText("Popups", "BuyEarlyStartMission", "!BAD_TEXT!"),
			0,
			true,
			new ShopItemAmountMissionEvaluator(201, 0, 0, new MissionType[] { MissionType.ReachDistance }),
			new object[] { "ShopHDIcons", "HeadStart" },
			"GoShop",
			OnShopTransitionEndSwitchToEarlyStart));
		
		IncentivesManager.AddIncentive(new Incentive(
			"BuyDarkTunnels",
			null,
			PRIORITY_UNIQUE,
			1,
			1,
			0,
			"InfoPopup",
			GUI3DLocalization.Instance.GetText("Popups", "BuyDarkTunnelsTitle", "!BAD_TEXT!"),
			GUI3DLocalization.Instance.GetText("Popups", "BuyDarkTunnelsText", "!BAD_TEXT!"),
			0,
			true,
			new DarkTunnelsEvaluator(5001),
			new object[] { "WorldsHDIcons", "Tunnels" },
			"GoShop",
			OnShopTransitionEndSwitchToDarkTunnels));
		
		// Baselines are read after registration, so plays made before this component started do
		// not count toward the first interstitial.
		lastLevel = MonoBehaviorSingleton<LevelUpManager>.Instance.CurrentLevel;
		playsCount = ConfigParams.Instance.PlaysCount;
	}
	
	private void OnChangeState(string state)
	{
		// Each entry clears any leftover interstitial wait, so a stale Update timeout cannot fire
		// into this new visit.
		if (state == IncentivesState)
		{
			waitingInterstitial = false;
			
			// lastState still holds the previous state here because it is updated only at the end;
			// coming back from "Shop" skips ads and popups and continues at once.
			if (lastState == "Shop")
			{
				// Return from the shop
				MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoNext", true);
			}
			else if (MustShowInterstitial())
			{
				// With useHeyZap set, a rewarded video replaces the interstitial when one is
				// available; otherwise OnVideoClose is called directly so the flow still advances.
				if (StartupInfoManager.StartupInfo.useHeyZap) {
					if (MonoBehaviorSingleton<VideoAdManager>.Instance.IsIncentivizedAdAvailable())
						MonoBehaviorSingleton<VideoAdManager>.Instance.ShowRewarded(OnVideoClose);
					else
						OnVideoClose(false);
				} else {
					ShowFullScreenAd();
				}
			}
			else if (IncentivesManager.CheckForIncentive())
			{
				// Only one incentive is shown per entry; this OnClose does not look for another,
				// unlike MainMenuIncentives.OnClose.
				IncentivesManager.ShowCurrentIncentive(new GUI3DPopupManager.OnCloseCallback(OnClose));
			}
			else
			{
				MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoNext", false);
			}
		}
			
		lastState = state;
	}
	
	/// <summary>
	/// Returns true only on iPhone or Android, and only when startup info is loaded and
	/// interstitialsEnabled is set. The plays rule is checked first: with playsCount at 10, a
	/// PlaysCount of 14 gives a difference of 4 and fails, while 15 gives 5, returns true and moves
	/// the baseline to 15. Otherwise, from level 5 up, any level that differs from lastLevel
	/// returns true and is stored. If both rules hold, only playsCount moves, so the level change
	/// still triggers on the next entry.
	/// </summary>
	private bool MustShowInterstitial()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{
			Debug.Log("Show interstitials? " + SolnoLioTapJoy.IsReadyToUse + " - " + StartupInfoManager.IsStartupInfoAvailable() + " - " + StartupInfoManager.StartupInfo + " - " + (StartupInfoManager.StartupInfo != null && StartupInfoManager.StartupInfo.interstitialsEnabled));
			if (StartupInfoManager.IsStartupInfoAvailable() &&
				StartupInfoManager.StartupInfo != null &&
				StartupInfoManager.StartupInfo.interstitialsEnabled)
			{
				Debug.Log("ConfigParams.Instance.PlaysCount: " + ConfigParams.Instance.PlaysCount + " - playsCount: " + playsCount + " - PLAYS_COUNT_FOR_INTERSTITIAL: " + PLAYS_COUNT_FOR_INTERSTITIAL);
				if ((ConfigParams.Instance.PlaysCount - playsCount) >= PLAYS_COUNT_FOR_INTERSTITIAL)
				{
					playsCount = ConfigParams.Instance.PlaysCount;
					
					return true;
				}
				
				Debug.Log("LevelUpManager.Instance.CurrentLevel: " + LevelUpManager.Instance.CurrentLevel + " - LEVEL_FOR_INTERSTITIAL: " + LEVEL_FOR_INTERSTITIAL);
				// Below level 5, lastLevel is never updated, so reaching level 5 from a lower
				// starting level such as 3 already counts as a change.
				if (MonoBehaviorSingleton<LevelUpManager>.Instance.CurrentLevel >= LEVEL_FOR_INTERSTITIAL)
				{
					Debug.Log("LevelUpManager.Instance.CurrentLevel: " + LevelUpManager.Instance.CurrentLevel + " - lastLevel: " + lastLevel);
					if (MonoBehaviorSingleton<LevelUpManager>.Instance.CurrentLevel != lastLevel)
					{
						lastLevel = MonoBehaviorSingleton<LevelUpManager>.Instance.CurrentLevel;
						
						return true;
					}
					else if ((ConfigParams.Instance.PlaysCount - playsCount) >= PLAYS_COUNT_FOR_INTERSTITIAL)
					{
						playsCount = ConfigParams.Instance.PlaysCount;
						
						return true;
					}
				}
			}
		}

		return false;
	}

	/// <summary>
	/// The shown flag is ignored; whether the video was watched or unavailable, the flow continues
	/// the same way.
	/// </summary>
	private void OnVideoClose(bool shown)
	{
		MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoNext", false);
	}
	
	private void ShowFullScreenAd()
	{
		Debug.Log("Showing Interstitial");
		// lastTime starts the TimeOut window on realtimeSinceStartup, which ignores
		// Time.timeScale.
		lastTime = Time.realtimeSinceStartup;		
		
		waitingInterstitial = true;
		
		// Subscribing before PlacementLoadAndShow lets a close that is raised during that call
		// still reach OnInterstitialClose.
		TapjoyPlacementsManager.callbackOnDeactiveProcessing += OnInterstitialClose;
		
		TapjoyPlacementsManager.PlacementLoadAndShow("in_game_incentive", true);
	}
	
	private void OnInterstitialClose()
	{
		Debug.Log("Interstitial closed");
		waitingInterstitial = false;
		// Unsubscribing stops repeated ShowFullScreenAd calls from stacking handlers that would
		// each fire "GoNext".
		TapjoyPlacementsManager.callbackOnDeactiveProcessing -= OnInterstitialClose;
		MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoNext", false);
	}
	
	/// <summary>
	/// Ok on an incentive that has a TransitionToExecute runs that transition with its end
	/// callback, such as "GoShop" followed by a Switch tabs handler. Any other result, or an
	/// incentive without a transition, continues with "GoNext".
	/// </summary>
	private void OnClose(GUI3DPopupManager.PopupResult res)
	{
		if (res == GUI3DPopupManager.PopupResult.Ok &&
			IncentivesManager.LastIncentive != null &&
			IncentivesManager.LastIncentive.TransitionToExecute != null)
		{
			MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition(IncentivesManager.LastIncentive.TransitionToExecute,
			                                           IncentivesManager.LastIncentive.TransitionEndCallback);
		}
		else
		{
			MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoNext", false);
		}
	}

	#region Switch tabs
	
	/// <summary>
	/// Each handler acts only if the transition reported success and a ShopGUI instance exists. It
	/// then opens the tab for the same item id that the incentive's evaluator checks; the handlers
	/// below follow the same pattern with other tabs and ids.
	/// </summary>
	private void OnShopTransitionEndSwitchToSnowball(bool res)
	{
		if (res && ShopGUI.Instance)
		{
			ShopGUI.Instance.ShowTab(ShopGUI.ShopTab.Upgrades, 103);
		}
	}
	
	private void OnShopTransitionEndSwitchToSnowmobile(bool res)
	{
		if (res && ShopGUI.Instance)
		{
			ShopGUI.Instance.ShowTab(ShopGUI.ShopTab.Upgrades, 104);
		}
	}
	
	private void OnShopTransitionEndSwitchToJetpack(bool res)
	{
		if (res && ShopGUI.Instance)
		{
			ShopGUI.Instance.ShowTab(ShopGUI.ShopTab.Upgrades, 101);
		}
	}
	
	private void OnShopTransitionEndSwitchToMagnet(bool res)
	{
		if (res && ShopGUI.Instance)
		{
			ShopGUI.Instance.ShowTab(ShopGUI.ShopTab.Upgrades, 106);
		}
	}
	
	private void OnShopTransitionEndSwitchToLuckyBreak(bool res)
	{
		if (res && ShopGUI.Instance)
		{
			ShopGUI.Instance.ShowTab(ShopGUI.ShopTab.Upgrades, 108);
		}
	}
	
	private void OnShopTransitionEndSwitchToWarp(bool res)
	{
		if (res && ShopGUI.Instance)
		{
			ShopGUI.Instance.ShowTab(ShopGUI.ShopTab.Upgrades, 105);
		}
	}
	
	private void OnShopTransitionEndSwitchToShield(bool res)
	{
		if (res && ShopGUI.Instance)
		{
			ShopGUI.Instance.ShowTab(ShopGUI.ShopTab.Boosts, 200);
		}
	}
	
	private void OnShopTransitionEndSwitchToEarlyStart(bool res)
	{
		if (res && ShopGUI.Instance)
		{
			ShopGUI.Instance.ShowTab(ShopGUI.ShopTab.Boosts, 201);
		}
	}
	
	private void OnShopTransitionEndSwitchToSkullyMultiplier(bool res)
	{
		if (res && ShopGUI.Instance)
		{
			ShopGUI.Instance.ShowTab(ShopGUI.ShopTab.Upgrades, 110);
		}
	}
	
	/// <summary>
	/// ShopGUI picks the tab here instead of a fixed item id.
	/// </summary>
	private void OnShopTransitionEndSwitchToTabWithSomethingToBuyInSkullies(bool res)
	{
		if (res && ShopGUI.Instance)
		{
			ShopGUI.Instance.ShowTabWithSomethingToBuyInSkullies();
		}
	}
	
	private void OnShopTransitionEndSwitchToTabWithSomethingToBuyInBucks(bool res)
	{
		if (res && ShopGUI.Instance)
		{
			ShopGUI.Instance.ShowTabWithSomethingToBuyInBucks();
		}
	}
	
	private void OnShopTransitionEndSwitchToDarkTunnels(bool res)
	{
		if (res && ShopGUI.Instance)
		{
			ShopGUI.Instance.ShowTab(ShopGUI.ShopTab.Worlds, 5001);
		}
	}
	
	#endregion
	
	/// <summary>
	/// Fallback for when no close callback arrives within TimeOut. It unsubscribes first so a late
	/// close cannot advance a second time, cancels the placement, and continues. With lastTime at
	/// 100.0, it fires on the first frame where real time reaches 105.0.
	/// </summary>
	private void Update()
	{
		if (waitingInterstitial && (Time.realtimeSinceStartup - lastTime) >= TimeOut)
		{
			waitingInterstitial = false;
			TapjoyPlacementsManager.callbackOnDeactiveProcessing -= OnInterstitialClose;
			TapjoyPlacementsManager.Cancel();
			MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoNext", true);
		}
	}
}
