/*
 * Keeps one persistent Unity component that logs the player into Facebook, fetches their profile
 * and friend list through Graph API queries, and relays the results through static events. Start
 * initialises the SDK only when the device is online, and the init callback logs in again if a
 * stored preference records an earlier login. A successful login runs LogInCallback, then the
 * profile query, then OnRequestFBUserDataSucceededEvent and OnFBLogin.
 * OnRequestFBUserDataSucceededEvent fills GamePlayer, saves the profile and sets a PlayerPrefs
 * flag, which Awake checks to reload that profile. Friend lists are cached and reused for 20
 * seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// for Information Data Structures

using Facebook.Unity;

public class SolnoLioSocial : MonoBehaviour {
	private static SolnoLioSocial instance = null;

	/// <summary>
	/// Returns the cached component if there is one. Otherwise it uses the first one found in the
	/// scene, or else makes a GameObject named SolnoLioSocial with a new component. Awake and
	/// OnEnable also overwrite the cache with the latest instance.
	/// </summary>
	public static SolnoLioSocial Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType (typeof(SolnoLioSocial)) as SolnoLioSocial;
				
				if (instance == null) {
					GameObject obj = new GameObject ();
					obj.name = "SolnoLioSocial";
					instance = obj.AddComponent <SolnoLioSocial> ();
				}
			}
			
			return instance;
		}
	}
	
	
	#region FACEBOOK	
	#region FACEBOOK_VARS
	public string FacebookAppId;
	/// <summary>
	/// InitFacebook sets this from the stored LoginFacebook preference, and InitCallback reads it
	/// to decide on an automatic login. Login success, login failure and logout write it back to
	/// that preference.
	/// </summary>
	bool tryToLogin = false;
	/// <summary>
	/// Holds the last friend list, which RetrieveFacebookUserFriends reuses for under 20 seconds
	/// after lastTimeFriendListReq.
	/// </summary>
	private SocialUserFriend[] lastFriendsList;
	private float lastTimeFriendListReq = 0;
	#endregion

	#region FACEBOOK_EVENTS
	// Events
	public static event System.Action fbLoginDidSucceedEvent;
	public static event System.Action<string> fbLoginDidFailEvent;
	public static event System.Action<SocialUserData> fbRequestUserDataSucceededEvent;
	public static event System.Action<SocialUserFriend[]> fbRequestUserFriendsSucceededEvent;
	public static event System.Action fbRequestSucceededEvent;
	public static event System.Action<string> fbRequestFailedEvent;
	public static event System.Action fbScoreSyncSucceededEvent;

	#endregion
	#endregion

	#region SOCIALAPI_VARS
	
	public SocialUserData UserData
	{
		get { return userData;  }
	}
	
	public string FacebookId
	{
		get { return fbId; }
	}
	
	private SocialUserData userData;
	private bool lastInternetState = false;
	private string fbId = string.Empty;
	
	// Used to check to avoid check again
	public float TimeBetweenConnectionCheck = 10.0f;
	
	public float TimeOut = 10.0f;
	
	// Action State used to control the Time Out
	private SolnoLioSocial.States state = States.None;
	
	// States	
	private enum States
	{
		None,
		FB_Login,
		FB_Posting,
		FB_Retrieving,
	}
	
	#endregion
	
	void Awake() {
		instance = this;
		// The profile is restored only if an earlier profile fetch set this flag. Otherwise
		// userData stays null until a login fills it.
		if(PlayerPrefs.GetInt("SocialUserDataAvailable", 0) == 1) {
			Debug.Log("SolnoLioSocial.Load Facebook UserData");
			userData = new SocialUserData();
			userData.Load();
		} else {
			Debug.Log("SolnoLioSocial. Cannot find SocialUserDataAvailable");
			userData = null;
		}
	}
	void OnEnable() {
		instance = this;
	}

	void OnApplicationPause(bool pause) {
	}
	
	// Use this for initialization
	void Start () {
		// Keeps this component and its SDK callbacks alive across scene loads.
		DontDestroyOnLoad (this);
		
		bool IsInternetConnected = (Application.internetReachability != NetworkReachability.NotReachable) ? true : false;
		if (IsInternetConnected) {			
			InitFacebook();
		}
		
		// Check the initial reachability
		this.lastInternetState = IsInternetConnected;		
	}
	
	public bool IsSocialApiAvailable()
	{
		return true;
	}

#region FACEBOOK
	public void InitFacebook() {

		UnityEngine.Debug.Log("SolnoLioSocial InitFacebook");
		// With no app id, nothing is initialised and fbId is left unchanged.
		if (FacebookAppId != null && FacebookAppId != string.Empty) {
			tryToLogin = PlayerPrefsWrapper.GetInt ("LoginFacebook", 0) == 1;

			// FB.Init runs once per session. Later calls only record an app activation and never
			// reach InitCallback, so no automatic login happens in that branch.
			if (!FB.IsInitialized) {
				FB.Init(InitCallback, OnHideUnity);
			} else {
				FB.ActivateApp();
			}

			fbId = GamePlayer.FacebookPlayerId;
		}
	}
	private void InitCallback() {
		if (tryToLogin && !IsFacebookLoggedIn ()) {
			LoginFacebook ();
		}
	}
	private void OnHideUnity(bool isGameShown) {
	}
	
	// FACEBOOK TEMPLATE FUNCTIONS
	public bool IsFacebookLoggedIn()  {
		return FB.IsLoggedIn;   
	}

	public void ExtendFacebookAccessToken() {
	}

	public void LoginFacebook() {
		// When offline, login fails at once, which also clears the stored auto-login preference.
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			List<string> perms = new List<string> ();
			perms.Add ("public_profile");
			perms.Add ("email");
			perms.Add ("user_friends");
			perms.Add ("user_location");

			
			FB.LogInWithReadPermissions (perms, LogInCallback);

			state = States.FB_Login;
		} else {
			OnFBLoginFailed("No internet connection...");
		}
	}

	private void LogInCallback(ILoginResult result)
	{
		// Success is judged by FB.IsLoggedIn, not by the result object. A new SocialUserData
		// holding only the token's user id replaces any loaded profile, and the profile query then
		// fills in the rest.
		if (FB.IsLoggedIn) {
			AccessToken aToken = AccessToken.CurrentAccessToken;			
			PlayerAccount player = PlayerAccount.Instance;

			userData = new SocialUserData();
			userData.Id = aToken.UserId;
			
			Debug.Log(aToken.UserId);

			FB.API ("/me?fields=name,age_range,link,gender,locale,timezone,verified,hometown", 
				HttpMethod.GET, APICallback);
		} else {
			Debug.Log("User cancelled login");
			OnFBLoginFailed("User cancelled login");
		}
	}

	/// <summary>
	/// Login and RetrieveFacebookUserInfo both use this callback. It copies the name, the gender,
	/// the locale (stored as LocationId) and the hometown's name into userData. Because it then
	/// also runs the login-success path, a plain profile refresh rewrites the LoginFacebook
	/// preference as well.
	/// </summary>
	private void APICallback(IGraphResult result)
	{		
		IDictionary<string, object> fields = result.ResultDictionary;
		
		if (fields.ContainsKey ("name")) {
			userData.Name = fields ["name"].ToString ();
		}
		
		UnityEngine.MonoBehaviour.print (fields ["name"].ToString ());
		
		if (fields.ContainsKey ("gender")) {
			userData.Gender = fields ["gender"].ToString ();
		}
		
		if (fields.ContainsKey ("locale")) {
			userData.LocationId = fields ["locale"].ToString ();
		}
		if (fields.ContainsKey ("hometown")) {
			Dictionary<string,object> hometown = fields["hometown"] as Dictionary<string,object>;
			if(hometown.ContainsKey("name")) {
				userData.Location = hometown["name"].ToString();
			}
		}
		OnRequestFBUserDataSucceededEvent(userData);
		OnFBLogin ();
	}

	// Log Out of Facebook
	public void LogoutFacebook() {
		// The local sign-out state is cleared even when offline, where the SDK logout call is
		// skipped.
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			FB.LogOut();
		}
		tryToLogin = false;
		PlayerPrefsWrapper.SetInt("LoginFacebook", 0);
		fbId = string.Empty;
	}
	// Post a Message to Facebook
	public void PostFacebookMessage(string msg, string caption, string description, string name, string picture, string link) {
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			state = States.FB_Posting;
		} else {
			OnFBRequestFailed("No internet connection...");
		}
	}
	
	// Get Data from the Player
	public void RetrieveFacebookUserInfo() {
		if (Application.internetReachability != NetworkReachability.NotReachable) {

			FB.API ("/me?fields=name,age_range,link,gender,locale,timezone", 
					HttpMethod.GET, APICallback);

			state = States.FB_Retrieving;
		} else {
			OnFBRequestFailed("No internet connection...");
		}
	}
	public void RetrieveFacebookUserFriends() {
		UnityEngine.Debug.Log ("Retrieving Facebook User's Friends");
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			// For example, a list fetched at Time.time 100 is handed back unchanged for a call at
			// 115, but a call at 121 queries the server again.
			if (lastFriendsList != null && Time.time - lastTimeFriendListReq < 20.0f) {
				OnRequestFBUserFriendsSucceededEvent (lastFriendsList);
			} else {
				string query = "/me?fields=id,first_name,friends.fields(first_name,id)";
				FB.API (query, 
					HttpMethod.GET, GetListOfPlayer);


				state = States.FB_Retrieving;
				// The timestamp is taken when the request is sent, not when its reply arrives.
				lastTimeFriendListReq = Time.time;
			}
		} else {
			OnFBRequestFailed("No internet connection...");
		}
	}

	/// <summary>
	/// Reads friends.data from the reply and builds one SocialUserFriend per entry, with its id and
	/// first name, in reply order. It then caches and publishes the array.
	/// </summary>
	private void GetListOfPlayer(IGraphResult result) {

		UnityEngine.Debug.Log ("GetListOfPlayer: " + result.RawResult);
	
		List<object> candidatesDict = (List<object>) ((Dictionary<string, object>)result.ResultDictionary["friends"])["data"];
		this.lastFriendsList = new SocialUserFriend[candidatesDict.Count];
		for(int i =0; i < lastFriendsList.Length; ++i) {
			
			Dictionary<string, object> res = (Dictionary<string, object>) candidatesDict[i];

			SocialUserFriend friend = new SocialUserFriend();

			friend.Id = (string) res["id"];
			friend.Name = (string) res["first_name"];
	
			lastFriendsList[i] = friend;
		}
		
		OnRequestFBUserFriendsSucceededEvent (lastFriendsList);
	}
#region FACEBOOK_EVENTS	
	
	
	private void OnFBLogin () {
		// OnRequestFBUserDataSucceededEvent sets this flag just before this method is called, so
		// on the login path the check passes and a second score sync starts.
		if (PlayerPrefs.GetInt ("SocialUserDataAvailable", 0) == 1) {
			SynchronizeFacebookScore();
		}

		if (fbLoginDidSucceedEvent != null) {
			fbLoginDidSucceedEvent();
		}
		tryToLogin = true;
		PlayerPrefsWrapper.SetInt ("LoginFacebook", 1);
	}
	
	private void OnFBLoginFailed (string error) {
		if (fbLoginDidFailEvent != null) {
			fbLoginDidFailEvent(error);
		}
		tryToLogin = false;
		PlayerPrefsWrapper.SetInt ("LoginFacebook", 0);
	}
	
	private void OnFBRequestSuccess () {
		if (fbRequestSucceededEvent != null) {
			fbRequestSucceededEvent();
		}
	}
	
	private void OnFBRequestFailed (string error) {
		if (fbRequestFailedEvent != null) {
			fbRequestFailedEvent(error);
		}
	}
	
	// Return the Result of a Facebook Request
	private void OnRequestFBUserDataSucceededEvent(SocialUserData data) {
		// Copies the profile into the shared GamePlayer fields. The display name uses Username and
		// falls back to Name when Username is empty or null.
		fbId = data.Id;
		// The gender argument is true only for a case-insensitive "male"; a null gender gives
		// false.
		SolnoLioPlayerInfoManager.Instance.AddPlayerInfo (data.Id, SystemInfo.deviceUniqueIdentifier , 
		                                               data.Name, data.Username, 
		                                               data.Gender != null && data.Gender.ToLower () == "male" , data.Birthday, data.Email, 
		                                               data.Location, data.LocationId);		
		
		GamePlayer.PlayerId = fbId;
		if ((data.Username != string.Empty) && (data.Username != null)) {
			GamePlayer.PlayerName = data.Username;
		} else {
			GamePlayer.PlayerName = data.Name;
		}

		GamePlayer.FacebookPlayerId = fbId;
		GamePlayer.PlayerPicture = data.Picture;
		
		SynchronizeFacebookScore ();
		
		// Vars
		userData = data;
		// Saving the profile and setting the flag lets the next Awake restore it without a network
		// call.
		userData.Save();
		PlayerPrefs.SetInt("SocialUserDataAvailable", 1);
		
		if (fbRequestUserDataSucceededEvent != null) {
			fbRequestUserDataSucceededEvent(data);
		}

		PlaynomicsManager.SendUserInfo(userData);

	}
	
	/// <summary>
	/// On success, the fetched leaderboard score replaces the local highscore, even if it is lower,
	/// and listeners are told. A failed fetch changes nothing and raises no event.
	/// </summary>
	private void OnPlayerScoreLoaded(bool finishOk, int score) {
		if (finishOk) {
			GameDataBase<GameData>.Instance.Highscore = score;
			if (fbScoreSyncSucceededEvent != null) {
				fbScoreSyncSucceededEvent();
			}
		}
	}
	public void SynchronizeFacebookScore () {
		// The lookup is keyed by GamePlayer.FacebookPlayerId, which
		// OnRequestFBUserDataSucceededEvent sets before calling this.
		LeaderboardManager.Instance.GetScoreById(GamePlayer.FacebookPlayerId, "score", OnPlayerScoreLoaded);
	}

	
	private void OnRequestFBUserFriendsSucceededEvent(SocialUserFriend[] data) {
		
		// When the cached list is replayed, this assignment stores the same array again.
		this.lastFriendsList = data;
		
		if (fbRequestUserFriendsSucceededEvent != null) {
			fbRequestUserFriendsSucceededEvent (data);
		}
	}
#endregion
#endregion FACEBOOK

}
