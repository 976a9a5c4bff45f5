/*
 * On startup, decides where the GUI goes next: SocialCheck runs, possibly after a full-screen ad,
 * and executes either the GoLoginSocial or the GoMainMenu transition. On Android or iPhone, unless
 * IsKINDLE is true, an ad is tried only when a last level is recorded, it is not the main menu,
 * and startup info enables interstitials; every other path calls SocialCheck directly. Each ad
 * path ends in SocialCheck, through the video callback, the placement close callback, or a
 * five-second timeout in Update. Separately, the Unity Social local user is authenticated on start
 * and on resume when configured.
 */
using UnityEngine;

public class SocialChecker : MonoBehaviour
{
    /// <summary>
    /// Seconds of real time to wait for the placement close callback before Update cancels the
    /// placement.
    /// </summary>
    const float TimeOut = 5f;
    int count;
    /// <summary>
    /// True only from ShowFullScreenAd until the timeout or SocialCheck; Update polls it.
    /// </summary>
    bool waitingInterstitial;
    float lastTime;

    // Use this for initialization
    void Awake()
    {
    }
	
    void Start ()
    {
        waitingInterstitial = false;
        if ((Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) && !QualityManager.IsKINDLE())
        {
            // Each else pairs with the nearest if, so failing either the last-level check or the
            // interstitial check falls through to SocialCheck.
            if (Loader.GetLastLevel () != string.Empty && Loader.GetLastLevel () != Loader.GetMainMenuLevelName ())
            if (StartupInfoManager.IsStartupInfoAvailable () && StartupInfoManager.StartupInfo != null && StartupInfoManager.StartupInfo.interstitialsEnabled)
            {
                if (StartupInfoManager.StartupInfo.useHeyZap) {
                    ShowFullScreenHZAd ();
                } else {
                    ShowFullScreenAd ();
                }
            } else
            SocialCheck ();
            else
            SocialCheck ();
        }
        else
        SocialCheck ();

        // Authentication requires the config flag, an iPhone, network access and a user not yet
        // signed in; the result goes to OnAuth.
        if (ConfigParams.Instance.useGameCenter && Application.platform == RuntimePlatform.IPhonePlayer && Application.internetReachability != NetworkReachability.NotReachable && !Social.localUser.authenticated)
        {
            Social.localUser.Authenticate(OnAuth);
        }
    }
	
    void OnApplicationPause(bool pause)
    {
        // The same check runs on resume, when pause is false, so a user who was offline at start
        // is authenticated again once a connection exists.
        if (!pause && ConfigParams.Instance.useGameCenter && Application.platform == RuntimePlatform.IPhonePlayer && Application.internetReachability != NetworkReachability.NotReachable && !Social.localUser.authenticated)
        {
            Social.localUser.Authenticate(OnAuth);
        }
    }
	
    public void OnAuth(bool s)
    {
    }

    void ShowFullScreenAd()
    {
        // The timeout uses real time, so it keeps counting even when Time.timeScale is zero.
        lastTime = Time.realtimeSinceStartup;
        waitingInterstitial = true;
        TapjoyPlacementsManager.callbackOnDeactiveProcessing += OnCloseInterstitial;
        TapjoyPlacementsManager.PlacementLoadAndShow("app_launch_2", true);
    }

    void ShowFullScreenHZAd()
    {
		// Without an available video, navigation continues at once; otherwise SocialCheck runs
		// from the callback whether or not the ad was shown.
		if(MonoBehaviorSingleton<VideoAdManager>.Instance.IsVideoAdAvailable()) {
			MonoBehaviorSingleton<VideoAdManager>.Instance.Show(HandleAdDelegate);
		} else {
			SocialCheck();
		}
    }

    private void HandleAdDelegate(bool shown) 
	{
		Debug.Log("HandleAdDelegate");
		SocialCheck();
	}

    void OnCloseInterstitial()
    {
		Debug.Log("OnCloseInterstitial");
        // Removes itself so later placement closes do not run SocialCheck again.
        TapjoyPlacementsManager.callbackOnDeactiveProcessing -= OnCloseInterstitial;
        SocialCheck();
    }

    void SocialCheck()
    {
        waitingInterstitial = false;
		
        // The login choice runs at most once per session count. The stored value defaults to -1
        // and is written before branching, so a second SocialCheck in the same session goes to
        // GoMainMenu. An offline check does not store the session.
        int sessionCheck = PlayerPrefsWrapper.GetInt("FacebookPopupSession", -1);
        if(sessionCheck != ConfigParams.Instance.sessionsCount && Application.internetReachability != NetworkReachability.NotReachable)
        {
            PlayerPrefsWrapper.SetInt("FacebookPopupSession", ConfigParams.Instance.sessionsCount);
			// Login is offered only when the social instance exists, the user is not logged in,
			// and the social API is available.
			if(SolnoLioSocial.Instance != null && !SolnoLioSocial.Instance.IsFacebookLoggedIn() && SolnoLioSocial.Instance.IsSocialApiAvailable())
            {
				Debug.Log("GoLoginSocial");
				MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoLoginSocial", false);
            }
            else
            {
				Debug.Log("GoMainMenu");
				MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoMainMenu", false);
            }
        }
        else
        {
			Debug.Log("GoMainMenu");
			MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoMainMenu", false);
        }
    }
	
    void Update ()
    {
        if(waitingInterstitial && Time.realtimeSinceStartup - lastTime >= TimeOut)
        {
            // The close handler is swapped for OnCancel before cancelling, so a close raised by
            // the cancel reaches SocialCheck once, through OnCancel.
            waitingInterstitial = false;
            TapjoyPlacementsManager.callbackOnDeactiveProcessing -= OnCloseInterstitial;
            TapjoyPlacementsManager.callbackOnDeactiveProcessing += OnCancel;
            TapjoyPlacementsManager.Cancel();
        }
    }
    void OnCancel()
    {
        TapjoyPlacementsManager.callbackOnDeactiveProcessing -= OnCancel;
        SocialCheck();
    }

}
