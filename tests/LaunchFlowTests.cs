/*
 * Runs a launch scene for its first frame under changing connectivity, platform, saved preferences
 * and ad availability, and checks which GUI state the launch flow picks each time. Launch rebuilds
 * the scene and returns that state. The constructor resets the host and the other static hosts the
 * flow talks to, so each test starts clean.
 */
using TapjoyUnity;
using UnityEngine;
using Xunit;

public class LaunchFlowTests
{
	private GameObject scene;

	public LaunchFlowTests()
	{
		Host.Reset();
		Tapjoy.Reset();
		GarvaRo.Server.Reset();
		Facebook.Unity.FacebookHost.Reset();
	}

	/// <summary>A fresh launch scene with the login screen, run for a frame; the state the launch flow went to.</summary>
	private string Launch()
	{
		// The earlier launch scene is destroyed first so its components don't run alongside the
		// new ones.
		if (scene != null)
			Object.Destroy(scene);
		var login = Scene.Add<GUI3DButton>("Login", b => b.gameObject.AddComponent<LoginSocialButton>());
		// The login button starts inactive and serves as the panel of the LoginSocial state.
		login.gameObject.SetActive(false);
		var gui = Scene.Gui("Launch", new[] { Scene.State("LoginSocial", login.gameObject) }, Scene.Transition("GoLoginSocial", "Launch", "LoginSocial"), Scene.Transition("GoMainMenu", "Launch", "MainMenu"), Scene.Transition("GoMainMenu", "LoginSocial", "MainMenu"));
		scene = gui.gameObject;
		Scene.Popup("Processing");
		Scene.Add<VideoAdManager>("Ads", null, scene);
		Scene.Add<SocialChecker>("Checker", null, scene);
		Host.Frame(0.1f);
		return gui.CurrentState;
	}

	[Fact]
	public void LaunchOffersTheSocialLoginOncePerSessionAfterAnyInterstitial()
	{
		Assert.Equal("LoginSocial", Launch());
		// A second launch in the same session skips the login. With preferences cleared but no
		// network, the login is skipped as well.
		Assert.Equal("MainMenu", Launch());
		PlayerPrefs.DeleteAll();
		Host.InternetReachability = NetworkReachability.NotReachable;
		Assert.Equal("MainMenu", Launch());

		Host.InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Host.Platform = RuntimePlatform.Android;
		Loader.LoadLevel("InGame");
		Loader.LoadLevel("MainMenu");
		Host.RunUntil(() => StartupInfoManager.IsStartupInfoAvailable(), 0.1f, 3);
		StartupInfoManager.StartupInfo.interstitialsEnabled = true;
		StartupInfoManager.StartupInfo.useHeyZap = false;
		Scene.Add<SolnoLioTapJoy>("Tapjoy");
		Host.Frame(0.1f);
		TJPlacement.SetContentAvailable("app_launch_2", true);
		PlayerPrefs.DeleteAll();
		Assert.Equal("LoginSocial", Launch());
		TapjoyPlacementsManager.PlacementLoadAndShow("app_launch_2", true);
		Assert.Equal("LoginSocial", MonoBehaviorSingleton<GUI3DManager>.Instance.TransitionManager.CurrentState);
		TJPlacement.SetContentAvailable("app_launch_2", false);
		// Once the placement's content is withdrawn, the flow stays on Launch for its first frame.
		// It reaches MainMenu within eleven half-second frames.
		Assert.Equal("Launch", Launch());
		Host.RunUntil(() => MonoBehaviorSingleton<GUI3DManager>.Instance.TransitionManager.CurrentState != "Launch", 0.5f, 11);
		Assert.Equal("MainMenu", MonoBehaviorSingleton<GUI3DManager>.Instance.TransitionManager.CurrentState);

		StartupInfoManager.StartupInfo.useHeyZap = true;
		VideoAds.AdNetwork.VideoReady = true;
		Assert.Equal("MainMenu", Launch());
		// The ready video is used up by the launch, which still ends on MainMenu.
		Assert.False(VideoAds.AdNetwork.VideoReady);
		StartupInfoManager.StartupInfo.interstitialsEnabled = false;

		Host.Platform = RuntimePlatform.IPhonePlayer;
		Host.GameCenterUser = "Ann";
		Launch();
		Assert.True(Social.localUser.authenticated);
	}
}
