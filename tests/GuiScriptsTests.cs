/*
 * Builds each game script on a small scene, configuring it in the lambda passed to Scene.Add, and
 * drives it with Host frames, platform and axis settings to check its visible effect: scrolling
 * backgrounds, blinking eyes, a pulsing icon, a counting score, platform filters, popups with
 * icons and components that react to GUI states. Two tests need no scene at all and check plain
 * data types, hint parsing through XmlSerializer and the sort order of scores. Every test starts
 * from Host.Reset in the constructor.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;
using Xunit;

/// <summary>
/// The scripts that need only the GUI framework, each run as the engine would run it.
/// </summary>
public class GuiScriptsTests
{
	public GuiScriptsTests()
	{
		Host.Reset();
	}

	[Fact]
	public void BackgroundsScrollUpAndWrapDownByTwoHeights()
	{
		// Both backgrounds are 100 high; after four 0.1 s frames they are expected 100 apart, at
		// -80 and 20.
		var background = Scene.Add<LoopedBackground>("Background", b =>
		{
			b.Background1 = Scene.Add<GUI3DObject>("B1", o => o.ObjectSize = new Vector2(0, 100));
			b.Background2 = Scene.Add<GUI3DObject>("B2", o => o.ObjectSize = new Vector2(0, 100));
		});
		for (var i = 0; i < 4; i++)
			Host.Frame(0.1f);

		Assert.Equal(-80f, background.Background1.transform.position.y, 3);
		Assert.Equal(20f, background.Background2.transform.position.y, 3);
	}

	[Fact]
	public void StartingDistanceShowsZero()
	{
		// The script sets the text when the object comes up, before any frame runs.
		var text = Scene.Add<GUI3DText>("Distance", t => t.gameObject.AddComponent<StartingDistanceText>());
		Assert.Equal("0", text.Text);
	}

	[Fact]
	public void LevelButtonFindsItsCheckboxesOnlyWhenNoneWereSet()
	{
		// With no Checkbox array set, the button collects both child checkboxes; an array set
		// beforehand, even an empty one, is kept as it is.
		var found = Scene.Add<LevelButton>("Level", b =>
		{
			Scene.Add<GUI3DCheckbox>("Easy", null, b.gameObject);
			Scene.Add<GUI3DCheckbox>("Hard", null, b.gameObject);
		});
		var kept = Scene.Add<LevelButton>("Level", b =>
		{
			b.Checkbox = new GUI3DCheckbox[0];
			Scene.Add<GUI3DCheckbox>("Easy", null, b.gameObject);
		});

		Assert.Equal(2, found.Checkbox.Length);
		Assert.Empty(kept.Checkbox);
	}

	[Fact]
	public void PowerUpPopupStraightensItsIconWhenShown()
	{
		var power = Scene.Add<PowerUpGUI>("PowerUp", p => p.GuiObject = Scene.Add<GUI3DObject>("Icon"));
		// Disabling and re-enabling the object is what resets the icon's rotation to zero.
		power.GuiObject.transform.rotation = Quaternion.Euler(0, 0, 45);
		power.gameObject.SetActive(false);
		power.gameObject.SetActive(true);

		Assert.Equal(Vector3.zero, power.GuiObject.transform.rotation.eulerAngles);
	}

	[Fact]
	public void LogoCollapsesAndExpandsWithTheMainMenu()
	{
		var menu = Scene.Add<GUI3DMenuSlideTransition>("MainMenu");
		var logo = Scene.Add<LogoTransition>("Logo", l => l.MainMenuTransition = menu);
		// The logo follows the main menu's slide transition: one frame after the menu is toggled
		// the logo is collapsing, and toggling again expands it.
		Host.RunUntil(() => logo.CurrentState == GUI3DTransition.States.Show, 0.1f, 5);

		menu.ToggleExpanded();
		Host.Frame(0.1f);
		Assert.Equal(GUI3DTransition.States.Collapsing, logo.CurrentState);
		Host.RunUntil(() => logo.CurrentState == GUI3DTransition.States.Collapsed, 0.1f, 5);
		Assert.Equal(GUI3DTransition.States.Collapsed, menu.CurrentState);

		menu.ToggleExpanded();
		Host.RunUntil(() => logo.CurrentState == GUI3DTransition.States.Expanded, 0.1f, 5);
		Assert.Equal(GUI3DTransition.States.Expanded, logo.CurrentState);
	}

	[Fact]
	public void InfoPopupShowsTheIconItsParamsName()
	{
		Scene.Gui("Game", new GUI3DTransitionManager.State[0]);
		var popup = Scene.Add<GUI3DPopup>("Info", p =>
		{
			p.gameObject.transform.parent = GUI3DPopupManager.Instance.transform;
			p.Icon = Scene.Add<GUI3DObject>("Icon", null, p.gameObject);
			p.gameObject.AddComponent<InfoPopup>();
		});
		popup.gameObject.SetActive(false);

		// The params after the callback name the skin group and skin shown on the popup's icon,
		// followed by a number.
		GUI3DPopupManager.Instance.ShowPopup("Info", null, "Objects", "BonusCap_Icon", 0.5f);
		Assert.Equal("BonusCap_Icon", popup.Icon.Skin.Name);
		Assert.Equal(new Vector2(64, 64), popup.Icon.ObjectSize);

		GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.Ok);
		// Passing 0.5 as a double leaves Hard_Cash_Icon at the same 128 by 128 as passing no
		// number at all.
		GUI3DPopupManager.Instance.ShowPopup("Info", null, "Objects", "Hard_Cash_Icon", 0.5);
		Assert.Equal("Hard_Cash_Icon", popup.Icon.Skin.Name);
		Assert.Equal(new Vector2(128, 128), popup.Icon.ObjectSize);

		GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.Ok);
		GUI3DPopupManager.Instance.ShowPopup("Info", null, "Objects", "Hard_Cash_Icon");
		Assert.Equal(new Vector2(128, 128), popup.Icon.ObjectSize);
	}

	[Fact]
	public void PlatformFilterShowsTheTextOnlyOnAListedPlatform()
	{
		RuntimePlatform[] android = { RuntimePlatform.Android };
		// Added while the host is not yet on Android, so the Android-only filter hides this text's
		// renderer.
		var onDesktop = Scene.Add<GUI3DText>("Desktop", t => t.gameObject.AddComponent<ShowOnlyOnPlatforms>().platforms = android);
		Host.Platform = RuntimePlatform.Android;
		var onPhone = Scene.Add<GUI3DText>("Phone", t =>
		{
			var filter = t.gameObject.AddComponent<ShowOnlyOnPlatforms>();
			filter.platforms = android;
			// With the host now on Android the filter keeps this renderer on, with the other flag
			// turned off.
			filter.showOnAmazonKindle = false;
		});
		// With Disable set and no platforms listed, the filter deactivates the whole GameObject
		// instead of hiding a renderer.
		var unfiltered = Scene.Add<ShowOnlyOnPlatforms>("Plain", s => s.Disable = true);

		Assert.False(onDesktop.GetComponent<Renderer>().enabled);
		Assert.True(onPhone.GetComponent<Renderer>().enabled);
		Assert.False(unfiltered.gameObject.activeSelf);
	}

	[Fact]
	public void EyesCloseAfterTheOpenTimerAndOpenAfterTheClosedOne()
	{
		var eyes = Scene.Add<EyesBlinking>("Eyes", e =>
		{
			e.OpenEyes = e.gameObject.AddComponent<Renderer>();
			e.ClosedEyes = new GameObject("Closed").AddComponent<Renderer>();
			// Equal min and max pin the open time at 0.5 s: five frames of 0.1001 s sum to 0.5005
			// s, kept clearly past 0.5 despite float rounding, so the eyes close; one more frame
			// reopens them.
			e.OpenEyesMinTimer = e.OpenEyesMaxTimer = 0.5f;
		});
		Assert.True(eyes.OpenEyes.enabled);

		for (var i = 0; i < 5; i++)
			Host.Frame(0.1001f);
		Assert.False(eyes.OpenEyes.enabled);
		Assert.True(eyes.ClosedEyes.enabled);

		Host.Frame(0.1001f);
		Assert.True(eyes.OpenEyes.enabled);
		Assert.False(eyes.ClosedEyes.enabled);
	}

	[Fact]
	public void ProcessingIconPulsesItsWidthWithASineWave()
	{
		// After 0.1 s the x scale is 2 × sin(0.6), the start width times a sine of six radians per
		// second; after 0.6 s, sin(3.6) is negative, so the width flips below zero.
		var icon = Scene.Add<ProcessingIcon>("Icon", i => i.transform.localScale = new Vector3(2, 1, 1));
		Host.Frame(0.1f);
		Assert.Equal(2 * Mathf.Sin(0.6f), icon.transform.localScale.x, 4);
		Host.Frame(0.5f);
		Assert.True(icon.transform.localScale.x < 0);
	}

	[Fact]
	public void HintsReadTheirAttributesFromAnItemsElement()
	{
		// The element's attributes map to the hint's properties, and level parses to an int.
		var xml = "<items text=\"Jump!\" level=\"2\" picture_group=\"Hints\" picture_name=\"Icon_Speed\" />";
		var hint = (HintInfo)new XmlSerializer(typeof(HintInfo)).Deserialize(new StringReader(xml));

		Assert.Equal("Jump!", hint.Text);
		Assert.Equal(2, hint.Level);
		Assert.Equal("Icon_Speed", hint.PictureName);
	}

	[Fact]
	public void ScoresSortHighestFirst()
	{
		var scores = new List<LeaderboardScoreData> { new LeaderboardScoreData(0, 10, "a", null, 1), new LeaderboardScoreData(0, 30, "b", null, 1), new LeaderboardScoreData(0, 20, "c", null, 1) };
		// Sort uses the scores' own comparison, which orders them highest first: 30, 20, 10.
		scores.Sort();
		Assert.Equal(new[] { 30, 20, 10 }, scores.ConvertAll(s => s.score));
	}

	[Fact]
	public void PadNavigationTurnsOffOnGameplayStates()
	{
		var gui = Scene.Gui("MainMenu", new GUI3DTransitionManager.State[0], Scene.Transition("GoHud", "MainMenu", "Hud"), Scene.Transition("GoMenu", "Hud", "MainMenu"));
		// The enabler turns the pad controller off when the GUI enters Hud and back on for
		// MainMenu; the Horizontal axis held at 1 counts as a moved stick only while the
		// controller is on.
		var pad = gui.gameObject.AddComponent<GUI3DPadController>();
		gui.gameObject.AddComponent<PadControllerEnabler>();
		Host.SetAxis("Horizontal", 1f);

		gui.ExecuteTransition("GoHud");
		Assert.False(pad.enabled);
		Assert.False(pad.HasMovedStick());
		gui.ExecuteTransition("GoMenu");
		Assert.True(pad.HasMovedStick());
	}

	[Fact]
	public void MoreGamesCanGoBackByLoadingTheMainMenuScene()
	{
		var gui = Scene.Gui("MoreGames", new GUI3DTransitionManager.State[0]);
		gui.gameObject.AddComponent<MoreGamesTransitions>();
		Host.LoadedLevel = "MoreGames";
		Host.Frame(0.1f);

		// LoadMainMenu is not one of this GUI's transitions; the script handles it by loading the
		// MainMenu scene, recording MoreGames as the last level and setting the state to MainMenu.
		gui.ExecuteTransition("LoadMainMenu");

		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal("MoreGames", Loader.GetLastLevel());
		Assert.Equal("MainMenu", gui.CurrentState);
	}

	[Fact]
	public void CounterCountsUpToItsValueThenReportsAndStops()
	{
		Scene.Gui("Results", new GUI3DTransitionManager.State[0]);
		var text = Scene.Add<GUI3DText>("Score", t => t.gameObject.AddComponent<ValueCounterGUI>());
		var counter = text.GetComponent<ValueCounterGUI>();
		var reached = 0;
		counter.OnFinalValueReachedEvent += c => reached++;
		// After one 0.1 s frame the text reads 100; the counter disables itself once it reaches
		// 2000, shown with a thousands separator.
		counter.SetValue(2000);

		Host.Frame(0.1f);
		Assert.Equal("100", text.Text);
		Host.RunUntil(() => !counter.enabled, 0.1f, 30);
		// The extra frame after the counter stops checks that the final event fired only once.
		Host.Frame(0.1f);

		Assert.Equal("2,000", text.Text);
		Assert.Equal(1, reached);
	}
}
