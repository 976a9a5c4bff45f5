/*
 * Drives Facebook login through the GUI button, through the startup popup and through automatic
 * login at startup. Fakes stand in for Facebook, the game server and Playnomics, and all are reset
 * before each test. The tests check the popups, the GUI state and what is saved locally and sent
 * to the server and analytics.
 */
using Facebook.Unity;
using GarvaRo;
using PlaynomicsSDK;
using UnityEngine;
using Xunit;

/// <summary>
/// Facebook login from the login button and the startup popup, and the auto-login after it.
/// </summary>
public class SocialLoginTests
{
	private readonly GUI3DButton button;

	/// <summary>The login screen, with its login button, is the GUI's first state.</summary>
	public SocialLoginTests()
	{
		Host.Reset();
		FacebookHost.Reset();
		Server.Reset();
		Playnomics.UserInfoSent.Clear();
		button = Scene.Add<GUI3DButton>("Login", b => b.gameObject.AddComponent<LoginSocialButton>());
		// The button is switched off after waking. Since it has no parent, Scene.Gui then moves it
		// under the GUI root.
		button.gameObject.SetActive(false);
		Scene.Gui("Login", new[] { Scene.State("Login", button.gameObject), Scene.State("MainMenu") }, Scene.Transition("GoMainMenu", "Login", "MainMenu"));
		// The popups come after Scene.Gui because Scene.Popup parents them under
		// GUI3DPopupManager.Instance, which Gui creates.
		Scene.Popup("Processing");
		Scene.Popup("Error");
	}

	private static void RegisterAnn()
	{
		// Gives the fake Facebook a signed-in user. Until this runs, every login attempt fails.
		FacebookHost.User = new FacebookUser { Id = "1001", Name = "Ann Lee", Gender = "female", Locale = "en_GB", Hometown = "Leeds" };
	}

	[Fact]
	public void LoginButtonRecordsThePlayerSyncsTheHighscoreAndGoesToTheMainMenu()
	{
		// No user is registered yet, so the press ends in the Error popup, and Ok closes it.
		button.OnRelease(Vector3.zero);
		Assert.Equal("Error", GUI3DPopupManager.Instance.CurrentPopup.name);
		GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.Ok);
		Assert.Null(GUI3DPopupManager.Instance.CurrentPopup);

		RegisterAnn();
		Server.SetScore("score", "1001", 750, 4);
		button.OnRelease(Vector3.zero);
		// One 0.1 s frame runs the remaining login work before the state and the saved data are
		// checked.
		Host.Frame(0.1f);

		Assert.Equal("MainMenu", MonoBehaviorSingleton<GUI3DManager>.Instance.TransitionManager.CurrentState);

		Assert.Null(GUI3DPopupManager.Instance.CurrentPopup);
		Assert.Equal("1001", GamePlayer.PlayerId);
		Assert.Equal("Ann Lee", GamePlayer.PlayerName);
		// The highscore comes from the server score set for player 1001, not from local data.
		Assert.Equal(750, PlayerAccount.GameData.Highscore);
		var saved = new SocialUserData();
		saved.Load();
		Assert.Equal("Leeds", saved.Location);
		Assert.Equal("en_GB", saved.LocationId);
		// Gender, locale and hometown reach analytics, the local save and the server player
		// record.
		Assert.Equal("female", Playnomics.UserInfoSent[0]["sex"]);
		Assert.Equal("Ann Lee", Server.PlayerInfo("1001")["name"]);
		Assert.Equal("Leeds", Server.PlayerInfo("1001")["location"]);
	}

	[Fact]
	public void StartupPopupShowsWhyItCouldNotLogIn()
	{
		var popup = Scene.Popup("SocialLogin");
		popup.gameObject.AddComponent<SocialLoginPopup>();
		var popups = GUI3DPopupManager.Instance;

		popups.ShowPopup("SocialLogin");
		// Answering Yes starts the login. With no user registered, it fails with the generic
		// Facebook message.
		popups.CloseCurrentPopup(GUI3DPopupManager.PopupResult.Yes);
		Assert.Equal("Error", popups.CurrentPopup.name);
		Assert.Equal("Could not log in to Facebook. Please try again later.", popups.CurrentPopup.TextField.Text);
		Assert.False(SolnoLioSocial.Instance.IsFacebookLoggedIn());

		popups.CloseCurrentPopup(GUI3DPopupManager.PopupResult.Ok);
		RegisterAnn();
		// With a user but no network, the popup gives the connection message instead, so
		// connectivity is checked apart from the Facebook result.
		Host.InternetReachability = NetworkReachability.NotReachable;
		popups.ShowPopup("SocialLogin");
		popups.CloseCurrentPopup(GUI3DPopupManager.PopupResult.Yes);
		Assert.Equal("No internet connection. Please check your connection and try again.", popups.CurrentPopup.TextField.Text);
		Assert.False(SolnoLioSocial.Instance.IsFacebookLoggedIn());

		popups.CloseCurrentPopup(GUI3DPopupManager.PopupResult.Ok);
		Host.InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		popups.ShowPopup("SocialLogin");
		popups.CloseCurrentPopup(GUI3DPopupManager.PopupResult.Yes);
		// A successful login closes the popup and opens no other.
		Assert.Null(popups.CurrentPopup);
		Assert.True(SolnoLioSocial.Instance.IsFacebookLoggedIn());
		Host.Frame(0.1f);
		// After a frame, the female gender is stored on the server as isMale False.
		Assert.Equal("False", Server.PlayerInfo("1001")["isMale"]);
	}

	[Fact]
	public void AFacebookLoginLastSessionLogsInAgainUntilLogout()
	{
		RegisterAnn();
		// The stored flag of 1 marks the last session as a Facebook login, so the new
		// SolnoLioSocial logs in by itself after one frame.
		PlayerPrefs.SetInt("LoginFacebook", 1);
		var social = Scene.Add<SolnoLioSocial>("Social", s => s.FacebookAppId = "app");
		Host.Frame(0.1f);
		Assert.True(social.IsFacebookLoggedIn());
		Assert.Equal("1001", social.UserData.Id);

		social.LogoutFacebook();
		Assert.False(social.IsFacebookLoggedIn());
		// Logging out sets the flag back to 0.
		Assert.Equal(0, PlayerPrefs.GetInt("LoginFacebook"));
		FacebookHost.Reset();
		RegisterAnn();
		Scene.Add<SolnoLioSocial>("Social", s => s.FacebookAppId = "app");
		Host.Frame(0.1f);
		// With the flag at 0, a second SolnoLioSocial does not log in, even though a user is
		// registered again.
		Assert.False(social.IsFacebookLoggedIn());
	}
}
