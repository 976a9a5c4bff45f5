using System;
using Facebook.Unity;
using GarvaRo;
using UnityEngine;

/// <summary>
/// The game's start: does the engine's part for the launch scene, built in code from the game's
/// own classes with their fields set as the editor would, and runs it frame by frame. The launch
/// flow offers the Facebook login; the player taps the login button, and the game goes on to the
/// main menu.
/// </summary>
internal static class LaunchExample
{
	public static void Run()
	{
		Host.Reset();
		Host.LoadedLevel = "MainMenu";
		FacebookHost.User = new FacebookUser { Id = "1001", Name = "Ann Lee", Gender = "female", Locale = "en_GB", Hometown = "Leeds" };
		Server.SetScore("score", "1001", 1250, 3);

		var gui = new GameObject("GUI");
		gui.SetActive(false);
		gui.AddComponent<GUI3DManager>();
		var transitions = gui.AddComponent<GUI3DTransitionManager>();
		transitions.StartState = "Launch";
		transitions.States = new[] { State("Launch"), State("LoginSocial", LoginPanel(gui)), State("MainMenu") };
		transitions.Transitions.Add(Transition("GoLoginSocial", "Launch", "LoginSocial"));
		transitions.Transitions.Add(Transition("GoMainMenu", "", "MainMenu"));
		transitions.OnChangeState += state => Console.WriteLine("== state: " + state);
		gui.AddComponent<GUI3DPopupManager>();
		Popup(gui, "Processing");
		Popup(gui, "Error");
		gui.AddComponent<SocialChecker>();
		gui.SetActive(true);

		var social = new GameObject("SolnoLioSocial");
		social.SetActive(false);
		social.AddComponent<SolnoLioSocial>().FacebookAppId = "game-app-id";
		social.SetActive(true);

		Frames(10);
		Console.WriteLine("== the player taps \"Log in with Facebook\"");
		transitions.States[1].Panels[0].GetComponentInChildren<GUI3DButton>().OnRelease(Vector3.zero);
		Frames(10);
		Console.WriteLine("== player: " + GamePlayer.PlayerName + ", highscore " + PlayerAccount.GameData.Highscore + ", state " + transitions.CurrentState);
	}

	private static void Frames(int count)
	{
		for (var i = 0; i < count; i++)
			Host.Frame(1f / 30f);
	}

	private static GUI3DTransitionManager.State State(string name, params GameObject[] panels)
	{
		var state = new GUI3DTransitionManager.State();
		state.Name = name;
		state.Panels = panels;
		return state;
	}

	private static GUI3DTransitionManager.Transition Transition(string name, string from, string to)
	{
		var transition = new GUI3DTransitionManager.Transition();
		transition.Name = name;
		transition.From = from;
		transition.To = to;
		return transition;
	}

	/// <summary>The login screen: its panel slides in, with the login button on it.</summary>
	private static GameObject LoginPanel(GameObject gui)
	{
		var panel = new GameObject("LoginSocialPanel");
		panel.SetActive(false);
		panel.transform.parent = gui.transform;
		panel.AddComponent<GUI3DTransition>();
		var button = new GameObject("LoginButton");
		button.transform.parent = panel.transform;
		button.AddComponent<GUI3DButton>();
		button.AddComponent<LoginSocialButton>();
		return panel;
	}

	private static void Popup(GameObject gui, string name)
	{
		var popup = new GameObject(name);
		popup.SetActive(false);
		popup.transform.parent = gui.transform;
		var component = popup.AddComponent<GUI3DPopup>();
		var text = new GameObject("Text");
		text.transform.parent = popup.transform;
		component.TextField = text.AddComponent<GUI3DText>();
	}
}
