/*
 * Builds parts of the main menu scene in code and steps the host's frame loop to check the rider's
 * gear and rebuilds, the reaper's timing, the camera, terrain tinting, the quit prompt, tap to
 * play, the highscore, quality choice, preference icons, level status and mission popups. The
 * constructor resets the host, takes the shared shop and builds a GUI that starts with one
 * transition, to Shop. MainMenu wires the rider, reaper and terrain together, and Own buys and
 * equips items through that same shop.
 */
using System.Collections.Generic;
using GUI3D;
using UnityEngine;
using Xunit;

/// <summary>
/// The main menu scene's scripts, run as the engine would run them.
/// </summary>
public class MainMenuTests
{
	private readonly Shader low = new Shader("MainMenu", "_TintColor");
	private readonly Shader high = new Shader("MainMenuHQ", "_TintColor");
	private readonly Shop shop;
	private GUI3DTransitionManager gui;
	private MainMenuPlayer player;
	private MainMenuGrimmy grimmy;
	private LoopTerrain terrain;

	public MainMenuTests()
	{
		Host.Reset();
		shop = MonoBehaviorSingletonCreate<Shop>.Instance;
		gui = Scene.Gui("MainMenu", new GUI3DTransitionManager.State[0], Scene.Transition("GoShop", "", "Shop"));
	}

	/// <summary>The rider, the reaper and the terrain, woken together as in a loaded scene.</summary>
	private void MainMenu()
	{
		// The root stays inactive while components are added and their fields are set. This way
		// none of them wakes before every cross-reference, such as the player's terrain, is in
		// place.
		var root = new GameObject("Scene");
		root.SetActive(false);
		Scene.Add<AccessoryManager>("Accessories", null, root);
		Scene.Add<CharBuilder>("CharBuilder", null, root);
		grimmy = Scene.Add<MainMenuGrimmy>("Grimmy", g => g.gameObject.AddComponent<Animator>(), root);
		terrain = Scene.Add<LoopTerrain>("Terrain", t =>
		{
			t.segments = new[] { new GameObject("S0").transform, new GameObject("S1").transform };
			t.sceneMaterialsToTint = new List<Material>();
			t.creditsFGMaterials = new List<Material>();
		}, root);
		player = Scene.Add<MainMenuPlayer>("Player", p =>
		{
			p.terrain = terrain;
			p.backParticles = new GameObject("Back");
			p.frontParticles = new GameObject("Front");
			p.mainMenuShader = low;
			p.highQualityMainMenuShader = high;
		}, root);
		root.SetActive(true);
	}

	private void Own(params int[] ids)
	{
		// Soft cash is topped up first so each purchase can be paid for. The purchase callback's
		// result is ignored.
		GameDataBase<GameData>.Instance.PlayerSoftCash = 10000;
		foreach (var id in ids)
		{
			shop.Purchase(id, (result, error) => { });
			shop.Equip(id);
		}
	}

	[Fact]
	public void RiderIsBuiltFromTheEquippedGearAndRebuiltOnEquip()
	{
		MainMenu();
		Assert.Equal("Fred(Clone)", player.body.name);
		Assert.Same(player.body, grimmy.target);

		// Equipping these two ids changes the body's texture and adds a hat under Head. The player
		// still has one child, so the old body is replaced rather than kept beside the new one.
		Own(301, 500);
		var body = player.body.GetComponent<Renderer>().material;
		Assert.Equal("Fred_skin1", body.mainTexture.name);
		Assert.NotNull(player.body.transform.Find("Head").Find("Beanie(Clone)"));
		Assert.Equal(1, player.transform.childCount);
		Assert.Contains(body, terrain.sceneMaterialsToTint);

		Host.Frame(0.1f);
		Assert.NotEqual(0f, player.body.transform.localPosition.x);
		Assert.NotEqual(0f, player.body.GetComponent<Animator>().GetFloat("trackRotation"));

		// The old terrain's list is kept. After the scene is destroyed and rebuilt, equipping
		// again must not add to it, which the unchanged count checks.
		var left = terrain.sceneMaterialsToTint;
		var tinted = left.Count;
		Object.Destroy(player.transform.parent.gameObject);
		MainMenu();
		Own(600);
		Assert.Equal(tinted, left.Count);
		Assert.NotNull(player.body.transform.Find("Scarf(Clone)"));
	}

	[Fact]
	public void ReaperStrikesAtOnceThenWaitsTenToTwentySeconds()
	{
		MainMenu();
		Host.Frame(0.1f);
		Assert.True(grimmy.GetComponent<Animator>().GetBool("strike"));
		Assert.True(player.body.GetComponent<Animator>().GetBool("reaperClose"));

		// The first strike happens on the first frame. The wait until ready falls between ten and
		// twenty seconds, so with a 0.1 s step and a limit of 200 frames the clock lands between
		// 10 and 20.2 s. The extra 0.2 s covers the opening frame and the step size.
		Assert.True(Host.RunUntil(() => grimmy.readyToStrike, 0.1f, 200));
		Assert.InRange(Time.time, 10f, 20.2f);
		Assert.True(grimmy.GetComponent<Animator>().GetBool("ready"));
	}

	[Fact]
	public void CameraDriftsAndNarrowsWhileTheReaperIsReady()
	{
		var reaper = Scene.Add<MainMenuGrimmy>("Grimmy");
		var camera = Scene.Add<Camera>("Camera", c => c.gameObject.AddComponent<MainMenuCamera>());
		reaper.readyToStrike = true;
		// Forty frames of 0.05 s give two seconds of drift. The field of view is compared to one
		// decimal place.
		for (var i = 0; i < 40; i++)
			Host.Frame(0.05f);

		Assert.Equal(56f, camera.fieldOfView, 1);
		Assert.NotEqual(Vector3.zero, camera.transform.position);
		Assert.Equal(RenderingPath.Forward, camera.renderingPath);
		// The rendering path follows the quality setting one frame later: Forward at the default
		// quality, VertexLit once Low is chosen.
		ConfigParams.Instance.SetQualitySettings(ConfigParams.Quality.Low);
		Host.Frame(0.05f);
		Assert.Equal(RenderingPath.VertexLit, camera.renderingPath);
	}

	[Fact]
	public void TerrainLoopsItsSegmentsAndDimsOffTheMainMenu()
	{
		MainMenu();
		var tint = player.body.GetComponent<Renderer>().material;
		// 1.1 s then 0.1 s, 1.2 s in all, pass before each segment's rotation is read to two
		// decimals. On the main menu the rider's tint stays at full red.
		Host.Frame(1.1f);
		Host.Frame(0.1f);
		Assert.Equal(4.2f, terrain.segments[0].localRotation.eulerAngles.x, 2);
		Assert.Equal(26.4f, terrain.segments[1].localRotation.eulerAngles.x, 2);
		Assert.Equal(1f, tint.GetColor("_TintColor").r);

		// Leaving for Shop dims the rider's material, which was added to the terrain's tint list.
		// After ten 0.1 s frames its red channel reaches 0.2.
		gui.ExecuteTransition("GoShop");
		for (var i = 0; i < 10; i++)
			Host.Frame(0.1f);
		Assert.Equal(0.2f, tint.GetColor("_TintColor").r, 3);
	}

	[Fact]
	public void EscapeOrTheControllersBAsksToQuitAndYesQuits()
	{
		Scene.Add<MogaInput>("Moga");
		Scene.Add<MainMenuQuit>("Quit");
		var confirm = Scene.Popup("Confirm");
		// The controller counts as connected only for the frame that reads B, and the popup must
		// be showing by then. Answering No leaves the game running.
		Moga.Controller.Connected = true;
		Moga.Controller.Press(Moga.Button.B);
		Host.Frame(0.1f);
		Moga.Controller.Connected = false;
		Assert.Same(confirm, GUI3DPopupManager.Instance.CurrentPopup);
		GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.No);
		Assert.False(Host.QuitRequested);

		Host.PressKey(KeyCode.Escape);
		Host.Frame(0.1f);
		Assert.Equal("Are you sure you want to close the game?", confirm.TextField.Text);
		GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.Yes);
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void TapToPlayShowsOnTheIdleMenuAndStartsTheFirstRunWithTheTutorial()
	{
		var load = Scene.Transition("LoadInGame", "MainMenu", "Loading");
		load.Scene = SceneUtils.InGameLevelName;
		gui.Transitions.Add(load);
		gui.gameObject.AddComponent<GUI3DPadController>();
		Scene.Add<MogaInput>("Moga");
		var panel = Scene.Add<GUI3DTransition>("TapToPlay", t =>
		{
			// StartOnEnable is off, so the panel shows only when TapToPlayPanelEnabler brings it
			// in. The wait of up to five frames checks that this happens.
			t.StartOnEnable = false;
			t.gameObject.AddComponent<TapToPlayPanelEnabler>();
		});
		Assert.True(Host.RunUntil(() => panel.CurrentState == GUI3DTransition.States.Show, 0.1f, 5));

		// Joystick button 0 leads to the LoadInGame transition's scene being loaded, with the
		// tutorial flag set.
		Host.PressKey(KeyCode.JoystickButton0);
		Host.Frame(0.1f);
		Assert.Equal(SceneUtils.InGameLevelName, Host.LoadedLevel);
		Assert.True(LevelStartPreferences.StartTutorial);
	}

	[Fact]
	public void HighscoreShowsTheSavedHighscore()
	{
		GameDataBase<GameData>.Instance.Highscore = 1234;
		var text = Scene.Add<GUI3DText>("Highscore", t => t.gameObject.AddComponent<MainMenuHighscoreGUI>());
		// The text is set as soon as the component is added, with no frame run.
		Assert.Equal("1234", text.Text);
	}

	[Fact]
	public void ChoosingAQualityAppliesItAndRebuildsTheRiderWithItsShader()
	{
		MainMenu();
		// Default quality uses the high-quality shader. Releasing the Low checkbox switches the
		// rebuilt body to the low one without running a frame.
		Assert.Same(high, player.body.GetComponent<Renderer>().material.shader);
		var option = Scene.Add<GUI3DOption>("Quality", o =>
		{
			o.gameObject.AddComponent<SelectQualitySettings>();
			Scene.Add<GUI3DCheckbox>("Low", c => c.gameObject.AddComponent<QualitySettingCheckbox>().QualitySetting = ConfigParams.Quality.Low, o.gameObject);
		});

		option.GetComponentInChildren<GUI3DCheckbox>().OnRelease(Vector3.zero);
		Assert.Same(low, player.body.GetComponent<Renderer>().material.shader);
		Object.Destroy(option.gameObject);
	}

	[Fact]
	public void PreferencesShowTheEquippedGearsIconsAndNoneForAnEmptySlot()
	{
		Own(500);
		var prefs = Scene.Add<Preferences>("Preferences", p =>
		{
			p.AvatarIcon = Scene.Add<GUI3DObject>("Avatar");
			p.SnowboardIcon = Scene.Add<GUI3DObject>("Snowboard");
			p.HatIcon = Scene.Add<GUI3DObject>("Hat");
			p.ScarfIcon = Scene.Add<GUI3DObject>("Scarf");
		});

		// Item 500 fills the hat slot, and the empty scarf slot shows its NoScarf icon. Disabling
		// the preferences sets the avatar icon back to None.
		Assert.Equal("CharactersHDIcons/Fred", prefs.AvatarIcon.Skin.ToString());
		Assert.Equal("HatsHDIcons/Beanie", prefs.HatIcon.Skin.ToString());
		Assert.Equal("ScarfsHDIcons/NoScarf", prefs.ScarfIcon.Skin.ToString());
		prefs.gameObject.SetActive(false);
		Assert.Same(GUI3DSkinType.None, prefs.AvatarIcon.Skin);
	}

	private static LevelStatus.LevelBar Bar(int stars)
	{
		var bar = new LevelStatus.LevelBar();
		// StartOnEnable is off so the bar's panels move only when LevelStatus drives them.
		bar.LevelBarPanel = Scene.Add<GUI3DTransition>("Bar", t => t.StartOnEnable = false);
		bar.LevelTextPanel = Scene.Add<GUI3DTransition>("Text", t => t.StartOnEnable = false);
		bar.Level = Scene.Add<GUI3DText>("Level");
		bar.Stars = new GUI3DObject[stars];
		bar.DisabledStars = new GUI3DObject[stars];
		for (var i = 0; i < stars; i++)
		{
			bar.Stars[i] = Scene.Add<GUI3DObject>("Star");
			bar.DisabledStars[i] = Scene.Add<GUI3DObject>("NoStar");
		}
		return bar;
	}

	[Fact]
	public void LevelStatusShowsTheLevelItsStarsAndTheActiveMissions()
	{
		Scene.Add<LevelUpManager>("LevelUp");
		Scene.Add<MissionsManager>("Missions");
		GameDataBase<GameData>.Instance.Level = 5;
		GameDataBase<GameData>.Instance.XP = 3;
		var status = Scene.Add<LevelStatus>("Status", s =>
		{
			s.LevelBars = new[] { Bar(3), Bar(4) };
			s.Missions = new[] { Scene.Add<MissionGUI>("M0", m => m.Name = Scene.Add<GUI3DText>("Name")), Scene.Add<MissionGUI>("M1", m => m.Name = Scene.Add<GUI3DText>("Name")) };
		});
		Host.Frame(0.1f);

		var bar = status.LevelBars[1];
		Assert.Equal("5", bar.Level.Text);
		Assert.Equal(GUI3DTransition.States.In, bar.LevelBarPanel.CurrentState);
		// At level 5 with XP 3, three of the second bar's four stars are lit and its panel is in.
		Assert.Equal(new[] { true, true, true, false }, System.Array.ConvertAll(bar.Stars, s => s.GetComponent<Renderer>().enabled));
		Assert.Equal("Ride 500 meters in one run", status.Missions[0].Name.Text);
		Assert.Equal("Collect 100 skullies in one run", status.Missions[1].Name.Text);
	}

	[Fact]
	public void ATaggedShopMissionsPopupOpensItsShopTabInGame()
	{
		var shopGui = Scene.Add<ShopGUI>("ShopGUI");
		var missions = Scene.Add<MissionsManager>("Missions");
		var popup = Scene.Popup("MissionTag");
		popup.gameObject.AddComponent<MissionTagPopup>();
		// With the in-game level loaded, answering Yes opens the shop's Upgrades tab on item 109.
		Host.LoadedLevel = SceneUtils.InGameLevelName;

		GUI3DPopupManager.Instance.ShowPopup("MissionTag", null, missions.GetActiveMission(2));
		Assert.Equal("Buy the safety spring", popup.Title.Text);
		Assert.Equal("The safety spring saves you once from a fall: get it in the shop!", popup.TextField.Text);
		GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.Yes);

		Assert.Equal("Shop", gui.CurrentState);
		Assert.Equal(ShopGUI.ShopTab.Upgrades, shopGui.CurrentTab);
		Assert.Equal(109, shopGui.SelectedItemId);
	}

	[Fact]
	public void QualityFollowsTheChoiceElseThePlatform()
	{
		// The reset platform gives High and Android gives Medium. The device model set below makes
		// IsKINDLE true and drops quality to Low. Choosing High afterwards turns on high-quality
		// shading.
		Assert.Equal(ConfigParams.Quality.High, QualityManager.GetQuality());
		Host.Platform = RuntimePlatform.Android;
		Assert.Equal(ConfigParams.Quality.Medium, QualityManager.GetQuality());
		Host.DeviceModel = "Amazon KFTT";
		Assert.True(QualityManager.IsKINDLE());
		Assert.Equal(ConfigParams.Quality.Low, QualityManager.GetQuality());
		ConfigParams.Instance.SetQualitySettings(ConfigParams.Quality.High);
		Assert.True(QualityManager.HasHighQualityShading());
	}
}
