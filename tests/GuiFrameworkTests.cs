/*
 * Exercises the 3D GUI framework on a simulated host: popups queued and closed through the popup
 * manager, state transitions that play panel intros and outros frame by frame, a paged slider over
 * pooled items, buttons, checkbox options, and lookups of localized texts and skins. Scene helpers
 * build the GameObjects and Host.Frame advances time by the given seconds. The shared log records
 * callbacks in the order they fire, and most assertions compare against that order. xUnit builds a
 * new instance per test, so the constructor's Host.Reset runs before every test.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GuiFrameworkTests
{
	/// <summary>
	/// Callbacks append here; with a fresh instance per test, each test starts with an empty log.
	/// </summary>
	private readonly List<string> log = new List<string>();

	public GuiFrameworkTests()
	{
		Host.Reset();
	}

	[Fact]
	public void PopupsShowOneAtATimeAndReportHowTheyClosed()
	{
		Scene.Gui("Menu", new GUI3DTransitionManager.State[0]);
		var confirm = Scene.Popup("Confirm");
		var error = Scene.Popup("Error");
		confirm.CloseEvent += r => log.Add("event " + r);
		var popups = GUI3DPopupManager.Instance;

		popups.ShowPopup("Confirm", "Quit?", r => log.Add("confirm " + r));
		// The second popup is queued behind the first: Confirm stays current and Error stays
		// inactive until Confirm closes.
		popups.ShowPopup("Error", "Oops", "Title");

		Assert.Same(confirm, popups.CurrentPopup);
		Assert.True(confirm.gameObject.activeSelf);
		Assert.Equal("Quit?", confirm.TextField.Text);
		Assert.False(error.gameObject.activeSelf);

		// Closing fires, in this order, the popup's own CloseEvent, the callback given to
		// ShowPopup, and the callback given here, all with the same result; the queued Error popup
		// then becomes current and shows its title.
		popups.CloseCurrentPopup(GUI3DPopupManager.PopupResult.Yes, r => log.Add("closer " + r));

		Assert.Equal(new[] { "event Yes", "confirm Yes", "closer Yes" }, log);
		Assert.False(confirm.gameObject.activeSelf);
		Assert.Same(error, popups.CurrentPopup);
		Assert.Equal("Title", error.Title.Text);

		popups.CloseCurrentPopup(GUI3DPopupManager.PopupResult.No);
		// Showing a name with no popup in the scene leaves CurrentPopup null once the queue is
		// empty.
		popups.ShowPopup("Missing", r => log.Add("missing " + r), 5);
		Assert.Null(popups.CurrentPopup);
	}

	[Fact]
	public void TransitionsPlayPanelsOutAndInAndReportTheNewState()
	{
		// Intro and outro of 0.1 s each, so one 0.2 s frame finishes the start panel's intro.
		var start = Scene.Add<GUI3DTransition>("StartPanel", t => t.IntroTime = t.OutroTime = 0.1f);
		var menu = Scene.Add<GUI3DPopFrontTransition>("MenuPanel", t => t.IntroTime = 0.1f);
		// GoStart's empty source state lets it run from Menu below; the menu panel starts inactive
		// until its state is entered.
		var gui = Scene.Gui("Start", new[] { Scene.State("Start", start.gameObject), Scene.State("Menu", menu.gameObject) },
			Scene.Transition("GoMenu", "Start", "Menu"), Scene.Transition("GoStart", "", "Start"));
		gui.OnChangeState += state => log.Add("state " + state);
		Assert.False(menu.gameObject.activeSelf);
		Host.Frame(0.2f);
		Assert.Equal(GUI3DTransition.States.Show, start.CurrentState);

		// GoMenu starts the start panel's outro at once; GoStart, requested while it runs, waits
		// and reports Start only after Menu is reached.
		MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoMenu", ok => log.Add("end " + ok));
		MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoStart", true);
		Assert.True(gui.ExecutingTransition);
		Assert.Equal(GUI3DTransition.States.Outro, start.CurrentState);
		// CurrentState keeps naming the old state while the outro plays.
		Assert.Equal("Start", gui.CurrentState);

		// Once the outro ends, the state switches to Menu, the start panel is deactivated and the
		// menu panel begins its intro.
		Host.Frame(0.2f);
		Assert.Equal("Menu", gui.CurrentState);
		Assert.False(start.gameObject.activeSelf);
		Assert.Equal(GUI3DTransition.States.In, menu.CurrentState);

		// Finishing Menu fires OnChangeState before the GoMenu completion callback; the queued
		// GoStart then starts the menu panel's outro.
		Host.Frame(0.2f);
		Assert.Equal(new[] { "state Menu", "end True" }, log);
		Assert.Equal(GUI3DTransition.States.Outro, menu.CurrentState);
		Host.RunUntil(() => log.Count > 2, 0.1f, 3);
		Assert.Equal("state Start", log[2]);

		// The expected log gives GoMenu's callback false with no state change logged, has GoStart
		// log Start, and has an unknown name report false.
		gui.ExecuteTransition("GoMenu", false, ok => log.Add("cut " + ok));
		gui.ExecuteTransition("GoStart");
		gui.ExecuteTransition("Nowhere", false, ok => log.Add("nowhere " + ok));
		Assert.Equal(new[] { "cut False", "state Start", "nowhere False" }, log.GetRange(3, 3));
	}

	[Fact]
	public void SliderPagesItemsAndKeepsTheCurrentPageInRange()
	{
		var pages = new TestPage[3];
		// Three pages of two slots each, so five items fill pages 0 and 1 and leave one item on
		// page 2.
		var slider = Scene.Add<TestSlider>("Slider", s =>
		{
			s.ItemsPerPage = 2;
			for (var i = 0; i < pages.Length; i++)
			{
				pages[i] = Scene.Add<TestPage>("Page" + i, null, s.gameObject);
				Scene.Add<TestItem>("Slot0", null, pages[i].gameObject);
				Scene.Add<TestItem>("Slot1", null, pages[i].gameObject);
			}
			s.Pages = pages;
		});
		slider.PageChangeEvent += e => log.Add("page " + slider.CurrentPage);
		for (var i = 0; i < 5; i++)
			slider.AddItem("item" + i);
		slider.Refresh();

		Assert.Equal(3, slider.PagesCount);
		// item4 has index 4, and 4 / 2 per page puts it on page 2; an item never added gives -1.
		Assert.Equal(2, slider.GetItemPageNumber("item4"));
		Assert.Equal(-1, slider.GetItemPageNumber("none"));
		Assert.True(slider.IsFirstPage());
		Assert.Equal(new[] { "item0", "item1" }, pages[0].Shown());

		// Out-of-range pages are clamped rather than rejected: 9 becomes the last page, 2, whose
		// only active slot shows item4 and whose item gets OnActivePage.
		slider.CurrentPage = 9;
		Assert.True(slider.IsLastPage());
		Assert.Equal(new[] { "item4" }, pages[2].Shown());
		Assert.Equal("item4", TestItem.Active);

		// The drag and its end account for the 'page 1' entry in the log, and -3 then clamps to
		// page 0.
		slider.Drag(600f);
		Assert.True(slider.IsDragging());
		slider.EndDrag();
		Assert.False(slider.IsDragging());
		slider.CurrentPage = -3;
		Assert.Equal(new[] { "page 2", "page 1", "page 0" }, log);
	}

	[Fact]
	public void ButtonsRunTheirTransitionUnlessAHandlerCancelsIt()
	{
		var gui = Scene.Gui("A", new GUI3DTransitionManager.State[0], Scene.Transition("GoB", "A", "B"));
		// ExcuteTransition names the transition the button runs on release.
		var button = Scene.Add<GUI3DButton>("Button", b => b.ExcuteTransition = "GoB");
		// Setting CancelActions from a release handler stops the transition from running.
		GUI3DInteractiveObject.OnReleaseEvent cancel = e => button.CancelActions = true;
		button.ReleaseEvent += cancel;
		button.OnRelease(Vector3.zero);
		Assert.Equal("A", gui.CurrentState);

		button.ReleaseEvent -= cancel;
		// With CheckEvents off the transition also stays unrun, even with no cancelling handler;
		// only with it on does the release reach state B.
		button.CheckEvents = false;
		button.OnRelease(Vector3.zero);
		Assert.Equal("A", gui.CurrentState);

		button.CheckEvents = true;
		button.OnRelease(Vector3.zero);
		Assert.Equal("B", gui.CurrentState);
	}

	[Fact]
	public void ReleasingACheckboxMakesItTheOptionsActiveOne()
	{
		// The checkboxes are children of the option, which treats them as one group.
		var option = Scene.Add<GUI3DOption>("Quality");
		var low = Scene.Add<GUI3DCheckbox>("Low", null, option.gameObject);
		var high = Scene.Add<GUI3DCheckbox>("High", null, option.gameObject);
		option.OptionChangedEvent += e => log.Add(e.ActiveCheckbox.name);

		// Releasing the already active High a second time raises no second event; releasing Low
		// makes it active and unchecks High.
		high.OnRelease(Vector3.zero);
		high.OnRelease(Vector3.zero);
		low.OnRelease(Vector3.zero);

		Assert.Equal(new[] { "High", "Low" }, log);
		Assert.False(high.Checked);
	}

	[Fact]
	public void TextsAndSkinsComeFromTheGamesData()
	{
		// Index 0 of Leaderboard exists in the game's texts, while index 1 and the unknown key
		// fall back to the given default.
		Assert.Equal("Leaderboards reset in", GUI3DLocalization.Instance.GetText("Leaderboard", 0, "Bad Text"));
		Assert.Equal("Bad Text", GUI3DLocalization.Instance.GetText("Leaderboard", 1, "Bad Text"));
		Assert.Equal("!", GUI3DLocalization.Instance.GetText("Popups", "NoSuchKey", "!"));
		// An unknown skin name gives the shared None skin type instead of null.
		Assert.Same(GUI3DSkinType.None, GUI3DGlobalParameters.Instance.GetSkinType("Objects", "NoSuchSkin"));

		// The factory sizes and maps the new object from the Other_Page skin and puts that skin's
		// material on the renderer.
		var dot = GUI3DFactory.CreateGUI3DObject(new GameObject("Counter"), "Objects", "Other_Page");
		Assert.Equal(new Vector2(32, 32), dot.ObjectSize);
		Assert.Equal(0.125f, dot.UV.x);
		Assert.Same(dot.ImageMaterial, dot.GetComponent<Renderer>().sharedMaterial);
		Assert.Equal(256, dot.ImageMaterial.mainTexture.width);
	}

	/// <summary>
	/// Page bound to string items; Shown lists the items of the currently active slots, in slot
	/// order.
	/// </summary>
	public class TestPage : GUI3DPooledPage<string, TestPage>
	{
		public string[] Shown()
		{
			var shown = new List<string>();
			foreach (var slot in Slots)
				if (slot.gameObject.activeSelf)
					shown.Add(slot.Item);
			return shown.ToArray();
		}
	}

	public class TestSlider : GUI3DPooledPageSlider<string, TestPage>
	{
	}

	public class TestItem : GUI3DPooledPageSliderItem<string, TestPage>
	{
		/// <summary>
		/// Holds the item of the slot most recently told its page became active.
		/// </summary>
		public static string Active;

		protected override void OnActivePage()
		{
			Active = Item;
		}
	}
}
