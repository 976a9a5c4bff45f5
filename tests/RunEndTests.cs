/*
 * Plays out the end of a run against managers added in the constructor and a transition manager
 * built by Gui, which starts on Resurrect and has Results as its other state panel. Run sets the
 * avatar's meters, bucks and skullies, then ends the game without a resurrect. The other helpers
 * press Fire1 for one frame, wait in 0.1 s frames or answer the current popup. Results, Resurrect
 * and Reward build the panels each group of tests checks, and GameData, read through Data, carries
 * cash, highscore, level and XP between steps.
 */
using GUI3D;
using UnityEngine;
using Xunit;
using Kind = FredMobRewardType;

/// <summary>
/// The end of a run: resurrect offer, results, mob results, rewards, sounds and lighting.
/// </summary>
public class RunEndTests
{
	private readonly GameLogic logic;
	private GUI3DTransitionManager gui;

	public RunEndTests()
	{
		Host.Reset();
		Scene.Add<MissionsManager>("Missions");
		Scene.Add<LevelUpManager>("LevelUp");
		Scene.Add<MobMissionManager>("Mob");
		Scene.Add<MogaInput>("Moga");
		Scene.Add<VideoAdManager>("Ads");
		Scene.Add<PauseManager>("Pause");
		logic = Scene.Add<GameLogic>("Game");
	}

	/// <summary>The GUI, starting on the resurrect offer, with these panels for its states.</summary>
	private void Gui(GameObject resurrect = null, GameObject results = null)
	{
		// There are two GoNext entries, one from any state to Results and one from Results to
		// Menu. The first test shows that from Results the second entry is taken.
		var load = Scene.Transition("LoadMainMenu", "", "MainMenu");
		load.Scene = "MainMenu";
		gui = Scene.Gui("Resurrect", new[] { Scene.State("Resurrect", resurrect ?? new GameObject()), Scene.State("Results", results ?? new GameObject()) },
			Scene.Transition("GoHud", "", "Hud"), Scene.Transition("GoNext", "", "Results"), Scene.Transition("GoNext", "Results", "Menu"),
			Scene.Transition("GoMissionComplete", "Results", "MissionComplete"), Scene.Transition("GoTryAgain", "", "TryAgain"), load);
	}

	private static GUI3DText Counter<T>(string name, GameObject panel) where T : Component
	{
		return Scene.Add<GUI3DText>(name, t => t.gameObject.AddComponent<T>(), panel);
	}

	private void Run(int meters, int bucks, int skullies)
	{
		logic.Avatar.score.Score = meters;
		logic.Avatar.flags.collectedBucks = bucks;
		logic.Avatar.flags.collectedCoins = skullies;
		logic.EndGameNoResurrect();
	}

	private static GameData Data
	{
		get { return GameDataBase<GameData>.Instance; }
	}

	private static GUI3DPopup Popup
	{
		get { return GUI3DPopupManager.Instance.CurrentPopup; }
	}

	private static void Close(GUI3DPopupManager.PopupResult result)
	{
		GUI3DPopupManager.Instance.CloseCurrentPopup(result);
	}

	private static void Press()
	{
		Host.PressButton("Fire1");
		Host.Frame(0.1f);
	}

	private GUI3DTransition Results(out GUI3DText[] counters)
	{
		GUI3DText[] found = null;
		var hint = Scene.Add<GUI3DTransition>("Hint", t => t.StartOnEnable = false);
		var panel = Scene.Add<ResultScreen>("Results", r =>
		{
			found = new[] { Counter<MetersCounter>("Meters", r.gameObject), Counter<BucksCounter>("Bucks", r.gameObject), Counter<SkulliesCounter>("Skullies", r.gameObject), Counter<TotalBucksCounter>("TotalBucks", r.gameObject), Counter<TotalSkulliesCounter>("TotalSkullies", r.gameObject) };
			// The highscore hint watches the meters counter, found[0]. The hint's own transition
			// doesn't start on enable, so it moves only when the hint drives it.
			var highscore = found[0].gameObject.AddComponent<ResultHighscoreHint>();
			highscore.scoreCounter = found[0].GetComponent<ValueCounterGUI>();
			highscore.hintTransition = hint;
		}).gameObject;
		panel.SetActive(false);
		Gui(null, panel);
		// found is filled inside the setup callback, so it can only be copied out after Scene.Add
		// has run that callback.
		counters = found;
		return hint;
	}

	[Fact]
	public void ResultsCountTheRunAPressFinishesThemAndTheNextGoesOnToMissionCompleteOrNext()
	{
		GUI3DText[] counters;
		var hint = Results(out counters);
		// With a highscore of 1000, a 100-meter run doesn't beat it, so the hint stays hidden. Two
		// presses finish the count and move Results on to Menu.
		Data.Highscore = 1000;
		Data.PlayerHardCash = 100;
		Run(100, 0, 0);
		Press();
		Press();
		Assert.Equal(GUI3DTransition.States.Hide, hint.CurrentState);
		Assert.Equal("Menu", gui.CurrentState);

		logic.Reset();
		Run(1200, 20, 150);
		Wait(5);
		// Five 0.1 s frames into the count, the meters counter has reached 300 of 1200. A press
		// finishes every counter at once.
		Assert.Equal("300", counters[0].Text);
		Press();
		// Meters use a group separator. Total bucks are the 100 hard cash plus the 20 collected,
		// giving 120, and total skullies are the 150 collected.
		Assert.Equal(new[] { "1,200", "20", "150", "120", "150" }, System.Array.ConvertAll(counters, c => c.Text));
		Assert.Equal(GUI3DTransition.States.In, hint.CurrentState);
		Press();
		Assert.Equal("MissionComplete", gui.CurrentState);
	}

	[Fact]
	public void RunsCompleteTheirMissionsWhichEarnStarsAndGiveWayToTheNext()
	{
		Gui();
		var missions = MonoBehaviorSingleton<MissionsManager>.Instance;
		Run(600, 0, 150);
		// 600 meters and 150 skullies complete two active missions, and the first slot is refilled
		// with a longer ride.
		Assert.Equal(2, missions.GetActiveMissionsCompleted().Count);
		Assert.Equal("Ride 1000 meters in one run", missions.GetActiveMission(0).ReplaceWildcardsInName(missions.GetActiveMission(0).GetName()));

		Data.PlayerSoftCash = 5000;
		MonoBehaviorSingletonCreate<Shop>.Instance.Purchase(500, (r, e) => { });
		MonoBehaviorSingletonCreate<Shop>.Instance.Purchase(109, (r, e) => { });
		logic.Reset();
		// Buying items 500 and 109 before an empty run completes two more missions, and the level
		// rises to 2 with XP 1.
		Run(0, 0, 0);
		Assert.Equal(2, missions.GetActiveMissionsCompleted().Count);
		Assert.Equal("Max out the magnet", missions.GetActiveMission(2).GetName());
		Assert.Equal(2, Data.Level);
		Assert.Equal(1, Data.XP);
	}

	private ResurrectGUI Resurrect()
	{
		var offer = Scene.Add<ResurrectGUI>("Resurrect", r =>
		{
			r.GemsButton = Scene.Add<GUI3DButton>("Gems", null, r.gameObject);
			r.FreeButton = Scene.Add<GUI3DButton>("Free", null, r.gameObject);
			r.ClickToContinue = Scene.Add<GUI3DButton>("Skip", null, r.gameObject);
			r.ResurrectCost = Scene.Add<GUI3DText>("Cost", null, r.gameObject);
			r.TimeBar = Scene.Add<GUI3DProgressBar>("Time", null, r.gameObject);
		});
		Gui(offer.gameObject);
		// These popups are registered so the offer's clicks have something to show.
		foreach (var name in new[] { "Error", "Processing", "NotEnoughForResurrect" })
			Scene.Popup(name);
		return offer;
	}

	private static void Wait(int frames)
	{
		for (var i = 0; i < frames; i++)
			Host.Frame(0.1f);
	}

	[Fact]
	public void ResurrectOfferCountsDownAndEndsTheRunAtZero()
	{
		var offer = Resurrect();
		Wait(15);
		// Fifteen frames make 1.5 s, by which the bar has fallen to about half. Sixteen more, 3.1
		// s in all, run out the countdown and lead to Results.
		Assert.InRange(offer.TimeBar.Progress, 49, 50);
		Wait(16);
		Assert.Equal("Results", gui.CurrentState);
	}

	[Fact]
	public void GemsReviveAfterTheFirstQuarterSecondAndTooFewOfferTheUnpaidGemPack()
	{
		var offer = Resurrect();
		Wait(1);
		// A click 0.1 s in is ignored and opens no popup. By 0.3 s, a click with no gems offers
		// the gem pack.
		offer.GemsButton.OnClick(Vector3.zero);
		Assert.Null(Popup);
		Wait(2);
		offer.GemsButton.OnClick(Vector3.zero);
		Assert.Equal("Not enough gems! Buy 50 gems for $0.99?", Popup.TextField.Text);
		Close(GUI3DPopupManager.PopupResult.Yes);
		Assert.Equal("The operation could not be completed.", Popup.TextField.Text);
		Close(GUI3DPopupManager.PopupResult.Ok);

		Data.PlayerHardCash = 5;
		// With 5 gems the cost reads 1. Paying it revives to Hud, leaves 4 gems and raises the
		// next cost to 2.
		Assert.Equal("1", offer.ResurrectCost.Text);
		Wait(3);
		offer.GemsButton.OnClick(Vector3.zero);
		Assert.Equal("Hud", gui.CurrentState);
		Assert.Equal(4, Data.PlayerHardCash);
		Assert.Equal(2, logic.Avatar.inventory.GetResurrectCost());
	}

	[Fact]
	public void ARewardedVideoRevivesOnlyWhenOneIsReady()
	{
		var offer = Resurrect();
		Wait(3);
		// With no rewarded video ready, the Free button only shows a message. Once one is ready,
		// it revives to Hud and leaves the 3 gems untouched.
		offer.FreeButton.OnClick(Vector3.zero);
		Assert.Equal("There are no videos available right now.", Popup.TextField.Text);
		Close(GUI3DPopupManager.PopupResult.Ok);

		VideoAds.AdNetwork.RewardedReady = true;
		Data.PlayerHardCash = 3;
		Wait(3);
		offer.FreeButton.OnClick(Vector3.zero);
		Assert.Null(Popup);
		Assert.Equal("Hud", gui.CurrentState);
		Assert.Equal(3, Data.PlayerHardCash);
	}

	[Fact]
	public void MobResultsTryAgainOfferAnotherRunUntilQualifiedThenGoBackToTheMenu()
	{
		var screen = Scene.Add<MobResultScreen>("MobResults", s =>
		{
			s.mobWonText = Scene.Add<GUI3DText>("Won", null, s.gameObject);
			s.mobLostText = Scene.Add<GUI3DText>("Lost", null, s.gameObject);
		});
		// The mob needs 500 meters per run and two qualifying runs. A 100-meter run loses and
		// offers TryAgain, the first 600-meter run offers to play again, and the second completes
		// the mob and loads the main menu.
		MonoBehaviorSingleton<MobMissionManager>.Instance.CurrentMob = new FredMobData { Objective = 500, QualifObjective = 2 };
		Gui(null, screen.gameObject);
		Scene.Popup("MobQualifiedPlayAgain");
		Scene.Popup("MobQualifiedCompleted");
		Run(100, 0, 0);
		Assert.True(screen.mobLostText.GetComponent<Renderer>().enabled);
		Press();
		Assert.Equal("TryAgain", gui.CurrentState);

		Run(600, 0, 0);
		Assert.True(screen.mobWonText.GetComponent<Renderer>().enabled);
		Press();
		Assert.Equal("MobQualifiedPlayAgain", Popup.name);
		Close(GUI3DPopupManager.PopupResult.Yes);
		Assert.Equal("Hud", gui.CurrentState);
		// After Yes, four frames reset the score to 0, and three more bring the camera fade's
		// cover down to 0.
		Wait(4);
		Assert.Equal(0, logic.Avatar.score.Score);
		Wait(3);
		Assert.Equal(0, CameraFade.Instance.Cover);

		Run(600, 0, 0);
		Press();
		Close(GUI3DPopupManager.PopupResult.Ok);
		Assert.Equal("MainMenu", Host.LoadedLevel);
	}

	private static RewardGUI Reward()
	{
		Scene.Add<AccessoryManager>("Accessories");
		return Scene.Add<RewardGUI>("Reward", r =>
		{
			r.RewardDescription = Scene.Add<GUI3DText>("Caption");
			r.RewardBucks = new GameObject("Bucks");
			r.RewardSkullies = new GameObject("Skullies");
			r.ShieldMesh = new GameObject("Shield");
			r.CloverMesh = new GameObject("Clover");
			r.SafetySpringMesh = new GameObject("Spring");
			r.ResurrectMesh = new GameObject("Resurrect");
			r.EarlyStartMesh = new GameObject("EarlyStart");
			r.ScarfMesh = Scene.Add<Renderer>("Scarf", s => s.sharedMaterial = new Material(new Shader("Scarf"))).gameObject;
			r.ModelContainer = new GameObject("Models");
			r.ItemIcon = Scene.Add<GUI3DObject>("Icon");
		});
	}

	[Fact]
	public void RewardsShowEachKindsPreviewAndCaption()
	{
		var reward = Reward();
		var kinds = new[] { Kind.BUCKS, Kind.SKULLIES, Kind.SHIELD, Kind.SAFETY_SPRING, Kind.CLOVER, Kind.EARLY_START };
		var previews = new[] { reward.RewardBucks, reward.RewardSkullies, reward.ShieldMesh, reward.SafetySpringMesh, reward.CloverMesh, reward.EarlyStartMesh };
		// BUCKS is captioned as gems. Each kind's own preview must be the first active one, so
		// showing a kind hides the previews listed before it.
		var captions = new[] { "5 Gems!", "5 Skullies!", "5 Shields!", "5 Safety Springs!", "5 Clovers!", "5 Early Starts!" };
		for (var i = 0; i < kinds.Length; i++)
		{
			reward.ShowMobReward(new FredMobData { RewardType = kinds[i], RewardItemCount = 5 });
			Assert.Equal(captions[i], reward.RewardDescription.Text);
			Assert.Equal(i, System.Array.FindIndex(previews, p => p.activeSelf));
		}
		reward.ShowMobReward(new FredMobRewardData { RewardType = Kind.SHOP_ITEM, RewardItemId = "abc" });
		Assert.Equal("", reward.RewardDescription.Text);

		reward.ShowMobReward(Kind.SHOP_ITEM, "500", 1);
		var model = reward.ModelContainer.transform.Find("Beanie(Clone)");
		// Item 500 appears as a model under ModelContainer, raised 0.5 on y, with its name as the
		// caption.
		Assert.Equal(new Vector3(0f, 0.5f, 0f), model.localPosition);
		Assert.Equal("Beanie", reward.RewardDescription.Text);

		reward.ShowReward(new RewardsManager.Reward { Type = RewardsManager.RewardType.ShopItem, ItemId = 200, Count = 1 });
		Assert.Equal("ShopIcons/Shield", reward.ItemIcon.Skin.ToString());
		// A shop reward for item 200 shows an icon instead and clears the model left by the
		// previous reward.
		Assert.Equal(0, reward.ModelContainer.transform.childCount);
		Assert.True(reward.ItemIcon.GetComponent<Renderer>().enabled);

		reward.ShowMobReward(Kind.SCARF, "601", 1);
		Assert.Equal("Scarf_skin1", reward.ScarfMesh.GetComponent<Renderer>().sharedMaterial.mainTexture.name);
		Assert.Equal("Striped scarf", reward.RewardDescription.Text);
		reward.gameObject.SetActive(false);
		// A scarf reward puts its skin on the shared scarf mesh. Disabling the reward GUI empties
		// the model container.
		Assert.Equal(0, reward.ModelContainer.transform.childCount);
	}

	[Fact]
	public void PopupsPopInWithTheActiveListsSoundInGameFirst()
	{
		AudioSource menu = null, inGame = null;
		Scene.Add<SoundManager>("Sounds", s =>
		{
			menu = Scene.Add<AudioSource>("SoundListMenu", a => a.clip = new AudioClip { name = "SND_MENU_POP_IN" }, s.gameObject);
			inGame = Scene.Add<AudioSource>("SoundListInGame", a => a.clip = new AudioClip { name = "SND_POP_IN" }, s.gameObject);
			inGame.gameObject.SetActive(false);
		});
		var popup = Scene.Add<GUI3DPopFrontTransition>("Popup", t => t.gameObject.AddComponent<PopFrontSound>());
		// With the menu list active, the pop-in sound plays as soon as the popup is added.
		Assert.True(menu.isPlaying);
		Host.Frame(0.5f);

		inGame.gameObject.SetActive(true);
		popup.gameObject.SetActive(false);
		// Toggling the popup runs its enable again. With the in-game list now active too, the
		// in-game list's sound is the one that plays.
		popup.gameObject.SetActive(true);
		Assert.True(inGame.isPlaying);
		Host.Frame(0.05f);
		Assert.Equal(0.2f, popup.transform.localScale.x, 3);
	}

	[Fact]
	public void SceneDarkensOnMenuStatesAndBrightensOnGameplayStates()
	{
		var weather = new GameObject("Snowfall");
		weather.SetActive(false);
		Scene.Add<WeatherManager>("Weather", w => w.Weathers = new[] { weather });
		var sun = Scene.Add<Light>("Sun");
		var lighting = Scene.Add<LightingManager>("Lighting", l =>
		{
			l.Materials = new[] { new Material(new Shader("Scene")) };
			l.Lights = new[] { sun };
		});
		Gui();
		gui.gameObject.AddComponent<ScreenDarkenManager>();

		// GoNext lands on Results, a menu state. After two frames the scene tint and the sun both
		// sit at 0.2.
		gui.ExecuteTransition("GoNext");
		Wait(2);
		Assert.Equal(0.2f, lighting.Materials[0].GetColor("_TintColor").r, 3);
		Assert.Equal(0.2f, sun.intensity, 3);
		weather.SetActive(true);
		gui.ExecuteTransition("GoHud");
		Wait(2);
		// On Hud the brightness returns to 1, but with the weather now active the sun stays at
		// 0.2.
		Assert.Equal(1f, lighting.Brightness);
		Assert.Equal(0.2f, sun.intensity, 3);

		LevelStartPreferences.SetStartTutorialFlag();
		Scene.Add<TrackManager>("Track");
		gui.ExecuteTransition("GoTryAgain");
		Wait(2);
		// TryAgain, with the tutorial flag set and a track manager present, also brings the
		// brightness back to 1.
		Assert.Equal(1f, lighting.Brightness);
	}
}
