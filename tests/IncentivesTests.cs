/*
 * Drives the incentive flows end to end on a simulated host. Build sets the loaded scene, creates
 * a GUI whose transitions can jump to each screen from any state, adds popups that record their
 * names in shown whenever they are enabled, and adds the level, ad and shop managers the flows
 * reach. Each test then changes player data, play counts, ad placements or startup info, runs
 * transitions, and compares which popups appeared and which screen the GUI ended on. The
 * constructor resets the host, the ad services and the rewarded-ad readiness flag before every
 * test.
 */
using System.Collections.Generic;
using BravomexFB;
using TapjoyUnity;
using UnityEngine;
using Xunit;

public class IncentivesTests
{
	private readonly List<string> shown = new List<string>();
	private GUI3DTransitionManager gui;

	public IncentivesTests()
	{
		Host.Reset();
		Tapjoy.Reset();
		GarvaRo.Server.Reset();
		VideoAds.AdNetwork.RewardedReady = false;
	}

	private static GUI3DTransitionManager.Transition To(string name, string to)
	{
		// An empty source state lets the transition run from whatever screen the flow is on.
		return Scene.Transition(name, "", to);
	}

	/// <summary>The GUI with the screens the flows pass through, each popup noting when it shows.</summary>
	private void Build(string scene, string start, params string[] popups)
	{
		Host.LoadedLevel = scene;
		gui = Scene.Gui(start, new GUI3DTransitionManager.State[0], To("GoIncentives", "Incentives"), To("GoNext", "Next"),
			To("GoShop", "Shop"), To("GoResults", "Results"), To("GoMainMenu", "MainMenu"), To("GoMob", "Mob"));
		foreach (var name in popups)
			Scene.Popup(name).gameObject.AddComponent<NoteShown>().log = shown;
		Scene.Add<LevelUpManager>("Levels");
		Scene.Add<VideoAdManager>("Ads");
		Scene.Add<ShopGUI>("Shop");
	}

	/// <summary>The startup info, read from the server once for all the tests.</summary>
	private static StartupInfo Startup()
	{
		Host.RunUntil(() => StartupInfoManager.StartupInfo != null, 0.1f, 3);
		return StartupInfoManager.StartupInfo;
	}

	private class NoteShown : MonoBehaviour
	{
		public List<string> log;

		private void OnEnable()
		{
			log.Add(name);
		}
	}

	private InGameIncentives InGame()
	{
		Build("InGame", "Results", "InfoPopup", "Processing");
		// IncentivesState names the state whose entry starts the in-game incentive check; one
		// frame lets the scripts start before the test drives them.
		var incentives = Scene.Add<InGameIncentives>("Incentives", i => i.IncentivesState = "Incentives");
		Host.Frame(0.1f);
		return incentives;
	}

	private static void Close(GUI3DPopupManager.PopupResult result)
	{
		GUI3DPopupManager.Instance.CloseCurrentPopup(result);
		// The frame after closing lets the flow act on the result before the next assertion.
		Host.Frame(0.1f);
	}

	[Fact]
	public void BetweenRunsTheFirstIncentiveThatHoldsShowsAndOkOpensItsShopTab()
	{
		InGame();
		// 2500 soft cash makes the 'Lots of skullies' incentive hold; its params name an icon
		// group and the Shop screen, and Ok opens the Shop on the Upgrades tab.
		PlayerAccount.GameData.PlayerSoftCash = 2500;
		gui.ExecuteTransition("GoIncentives");

		var popup = GUI3DPopupManager.Instance.CurrentPopup;
		Assert.Equal("Lots of skullies", popup.Title.Text);
		Assert.Equal(new object[] { "MainMenu_Icons", "Shop" }, popup.Params);
		Close(GUI3DPopupManager.PopupResult.Ok);
		Assert.Equal("Shop", gui.CurrentState);
		Assert.Equal(ShopGUI.ShopTab.Upgrades, ShopGUI.Instance.CurrentTab);

		// Passing Incentives a second time, or again with no cash, shows no popup and moves
		// straight on to Next.
		gui.ExecuteTransition("GoIncentives");
		Assert.Equal("Next", gui.CurrentState);
		gui.ExecuteTransition("GoResults");
		PlayerAccount.GameData.PlayerSoftCash = 0;
		gui.ExecuteTransition("GoIncentives");
		Assert.Equal("Next", gui.CurrentState);
		Assert.Equal(new[] { "InfoPopup" }, shown);
	}

	[Fact]
	public void OnAPhoneWithInterstitialsAnAdShowsEveryFivePlaysAndOnLevelChangesFromLevelFive()
	{
		Host.Platform = RuntimePlatform.Android;
		Startup().interstitialsEnabled = true;
		Startup().useHeyZap = false;
		Scene.Add<SolnoLioTapJoy>("Tapjoy");
		TJPlacement.SetContentAvailable("in_game_incentive", true);
		InGame();
		PlayerAccount.GameData.BestAdrenalineBonus = 3;
		PlayerAccount.GameData.LastRunSprints = 1;

		// Four added plays show no ad; one more shows the Processing popup before moving on to
		// Next.
		ConfigParams.Instance.PlaysCount += 4;
		gui.ExecuteTransition("GoIncentives");
		Assert.Empty(shown);
		gui.ExecuteTransition("GoResults");
		ConfigParams.Instance.PlaysCount += 1;
		gui.ExecuteTransition("GoIncentives");
		Assert.Equal(new[] { "Processing" }, shown);
		Assert.Equal("Next", gui.CurrentState);

		gui.ExecuteTransition("GoResults");
		// At level 5, with useHeyZap on and a rewarded ad ready, passing Incentives uses up the
		// ready flag and still ends on Next.
		PlayerAccount.GameData.Level = 5;
		Startup().useHeyZap = true;
		VideoAds.AdNetwork.RewardedReady = true;
		gui.ExecuteTransition("GoIncentives");
		Assert.False(VideoAds.AdNetwork.RewardedReady);
		Assert.Equal("Next", gui.CurrentState);
		// Startup info outlives each test, so the flag is set back here.
		Startup().interstitialsEnabled = false;
	}

	[Fact]
	public void TheMainMenuShowsEachDueIncentiveInTurnThenTheMainMenu()
	{
		// Startup info outlives the test, so the current mob set here is cleared again at the end.
		Startup().mobCurrent = new FredMobData();
		Scene.Add<SolnoLioTapJoy>("Tapjoy");
		Host.Frame(0.1f);
		Build("MainMenu", "Launch", "GettingReward", "PendingEarnings", "DailyReward", "RateUs", "NewMobAvailable");
		Scene.Add<MainMenuIncentives>("Incentives");
		Scene.Popup("Processing");
		TJPlacement.SetContentAvailable("video", true);
		// Credits, a shown video placement, 7 pending earnings and 5 plays make the reward,
		// earnings, daily reward, rate-us and new-mob popups all due at once.
		Tapjoy.Credit(5);
		TapjoyPlacementsManager.PlacementLoadAndShow("video", true);
		PlayerAccount.GameData.PendingEarnings = 7;
		ConfigParams.Instance.PlaysCount = 5;

		gui.ExecuteTransition("GoIncentives");
		Host.Frame(0.1f);
		// Each Cancel closes one popup and brings up the next due one; after the fifth the GUI is
		// on MainMenu with 7 hard cash and 100 soft cash.
		for (var i = 0; i < 5; i++)
			Close(GUI3DPopupManager.PopupResult.Cancel);

		Assert.Equal(new[] { "GettingReward", "PendingEarnings", "DailyReward", "RateUs", "NewMobAvailable" }, shown);
		Assert.Equal("MainMenu", gui.CurrentState);
		Assert.Equal(7, PlayerAccount.GameData.PlayerHardCash);
		Assert.Equal(100, PlayerAccount.GameData.PlayerSoftCash);
		Startup().mobCurrent = null;
	}

	/// <summary>
	/// Always holds, so only each incentive's own settings decide whether and when it shows.
	/// </summary>
	private class Holds : IncentiveEvaluator
	{
		public override bool Evaluate()
		{
			return true;
		}
	}

	[Fact]
	public void IncentivesShowByPriorityWithinTheirLimits()
	{
		Build("Limits", "Start", "A", "B", "C", "D");
		IncentivesManager.AddIncentive(new Incentive("D", "C", 4, 0, 0, 0, "D", null, null, 0, true, new Holds()));
		IncentivesManager.AddIncentive(new Incentive("C", null, 3, 0, 0, 2, "C", null, null, 0, true, new Holds()));
		IncentivesManager.AddIncentive(new Incentive("B", null, 1, 0, 1, 0, "B", null, null, 0, true, new Holds()));
		IncentivesManager.AddIncentive(new Incentive("A", null, 1, 1, 0, 0, "A", null, null, 0, true, new Holds(), null, null, null, true));
		IncentivesManager.AddIncentive(new Incentive("E", null, 0, 0, 0, 0, "E", null, null, 9, true, new Holds()));
		IncentivesManager.AddIncentive(new Incentive("F", null, 0, 0, 0, 0, "F", null, null, 0, false, new Holds()));

		// Two rounds give B, A, C and D, then C and D again after two more plays; E and F never
		// show.
		ShowNext(4);
		ConfigParams.Instance.PlaysCount += 2;
		ShowNext(2);

		Assert.Equal(new[] { "B", "A", "C", "D", "C", "D" }, shown);
	}

	private static void ShowNext(int times)
	{
		// Stops early once no incentive is due; each shown popup is closed with Ok before the next
		// check.
		for (var i = 0; i < times && IncentivesManager.CheckForIncentive(); i++)
		{
			IncentivesManager.ShowCurrentIncentive(null);
			GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.Ok);
		}
	}
}
