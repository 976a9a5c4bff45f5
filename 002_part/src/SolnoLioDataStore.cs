/*
 * Static front for cloud save data. Awake picks a backend type from SolnoLioConfig by platform,
 * builds the iDataStore through SolnoLioDataStoreFactory and sets the username. The component's
 * OnEnable, OnDisable and Update forward to that store. ReadData and WriteData refresh the
 * username, then fail through the callback when there is no store, no network or no cloud, and
 * otherwise delegate; RemoveData only checks that a store exists. Unless forced, WriteData sends
 * at most once per 300 seconds and drops calls in between without invoking their callback.
 */
using UnityEngine;

/// <summary>
/// This class is the an interface with all Backend
/// Which backend is used it is determined with a config parameter
/// </summary>
public class SolnoLioDataStore : MonoBehaviour {

	public static SolnoLioDataStore Instance; //Instance to the singleton
	
	private SolnoLioWebDataStoreType webDataStoreType;

	/// <summary>
	/// Static and set in Awake, so every static method depends on Awake having run. A later Awake
	/// replaces the store.
	/// </summary>
	static iDataStore dataStore;
	static int bytesWritten;
	/// <summary>
	/// Starts at DateTime.MinValue so the first WriteData is never throttled.
	/// </summary>
	static System.DateTime writeTimestamp;
	
	
	private OnNewDataArrivedFromDataStore onNewDataArrived;
	private static string username = null;
	
	private bool isEnabled = true;
	

	
	void Awake() 
	{
		Instance = this;
		
		DontDestroyOnLoad (this);
		

		// Awake expects a SolnoLioConfig on the same GameObject.
		SolnoLioConfig config = (SolnoLioConfig)GetComponent(typeof(SolnoLioConfig));

		// The editor, iOS and Android each take their own backend type from SolnoLioConfig. Any
		// other platform gets NONE.
		if(Application.isEditor)
		{
			webDataStoreType = config.webDSEditor;
		}
		else
		{
			if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
				webDataStoreType = config.webDSIOS;
			}
			else if(Application.platform == RuntimePlatform.Android)
			{
				webDataStoreType = config.webDSAndroid;
			}
			else
			{
				webDataStoreType = SolnoLioWebDataStoreType.NONE;
			}
		}
		
		if(webDataStoreType == SolnoLioWebDataStoreType.NONE)
		{
			Debug.Log("[SolnoLio] SolnoLioDataStore it is disabled");
			isEnabled = false;
		}
		
		// Runs even when the store is disabled. Only GARVARO yields a store; NONE gives null, and
		// every static call then reports "no backend".
		dataStore = SolnoLioDataStoreFactory.Create(webDataStoreType);
		
		if (dataStore != null)
		{
			dataStore.SetTestUserName(config.editorTestPlayerName);
		}
		
		writeTimestamp = System.DateTime.MinValue;
		bytesWritten = 0;

		if (Application.isEditor)
		{
			username = config.editorTestPlayerName;
			Debug.LogWarning(string.Format("SolnoLioDataStore. Using username: {0} for WebDataStore", username));
		}
		else
		{
			// On a device, Awake takes the account name with no fallback. RefreshUsername supplies
			// the device-id fallback before each request.
			username = AndroidMarketAccount.GetUserName();
			Debug.LogWarning(string.Format("SolnoLioDataStore. Using username: {0} for WebDataStore", username));
		}
		
	}
	
	/// <summary>
	/// Runs before every read, write and remove. A device that gains an account later uses it on
	/// the next request, and an empty name falls back to deviceUniqueIdentifier.
	/// </summary>
	private static void RefreshUsername()
	{
		// The editor keeps the test player name that Awake took from SolnoLioConfig.
		if (Application.isEditor)
			return;
		username = AndroidMarketAccount.GetUserName();
		if (string.IsNullOrEmpty(username))
		{
			username = SystemInfo.deviceUniqueIdentifier;
			Debug.LogWarning(string.Format("SolnoLioDataStore. Username is null. Using deviceId: {0} for WebDataStore", username));
		}
		else
		{
			Debug.LogWarning(string.Format("SolnoLioDataStore. Using username: {0} for WebDataStore", username));
		}
	}
	
	void OnEnable()
	{
		if (dataStore != null) dataStore.OnEnable();
	}
	
	void OnDisable()
	{
		if (dataStore != null) dataStore.OnDisable();
	}
	
	void Update()
	{
		if (dataStore != null) dataStore.Update();
	}

	public static void ReadData(BackendRes ber)
	{
		RefreshUsername();
		if (dataStore == null)
		{
			Debug.LogWarning("[SolnoLio] There is not backend for the current platform.");
			
			if (ber!=null) ber(false, "There is not backend for the current platform");
			
			return;
		}
		
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			if (dataStore.IsAvailable())
			{
				dataStore.ReadData(username, ber);

			}
			else
 			{
				if (ber!=null) ber(false, "Cloud is not available");
 			}
		}
		else
		{
			if (ber!=null) ber(false, "No network connection");
		}
	}
	
	public static void WriteData(string data, BackendRes ber)
	{
		WriteData(data, false, ber);
	}
	
	public static void WriteData(string data)
	{
		WriteData(data, false, null);
	}
	
	public static void WriteData(string data, bool force, BackendRes ber)
	{
		RefreshUsername();
		if (dataStore == null)
		{
			Debug.LogWarning("There is not backend for the current platform.");
			
			if (ber!=null) ber(false, "There is not backend for the current platform");
			
			return;
		}
		
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			if (dataStore.IsAvailable())
			{
				System.TimeSpan dateDiff = System.DateTime.Now - writeTimestamp;
				// Example: if the last write was 240 s ago, the call is skipped and ber never
				// runs. At 301 s it is sent. force bypasses the check.
				if (force || dateDiff.TotalSeconds > 300)
				{
					// Counts the characters of data, not encoded bytes.
					bytesWritten += data.Length;

					dataStore.WriteData(username, data, ber);

					// The timestamp is taken when the request is handed off, so a write that later
					// fails still starts the 300 s window.
					writeTimestamp = System.DateTime.Now;
				}
			}
			else
 			{
				if (ber!=null) ber(false, "Cloud is not available");
 			}
		}
		else
		{
			if (ber!=null) ber(false, "No network connection");
		}

	}
	
	public static void RemoveData(BackendRes ber)
	{
		RefreshUsername();
		if (dataStore == null)
		{
			Debug.LogWarning("There is not backend for the current platform.");
			
			if (ber!=null) ber(false, "There is not backend for the current platform");
			
			return;
		}
		dataStore.RemoveData(username, ber);
	}

	public static bool IsAvailable()
	{
		if (dataStore == null)
		{
			Debug.LogWarning("There is not backend for the current platform.");
			
			return false;
		}
		
		if (Instance.isEnabled == false) return false;
		
		if(Application.internetReachability  == NetworkReachability.NotReachable) 
			return false;
		
		return dataStore.IsAvailable();
	}
	
	public static bool IsUserAuthenticated()
	{
		if (dataStore == null)
		{
			Debug.LogWarning("There is not backend for the current platform.");
			
			return false;
		}
		
		return dataStore.IsUserAuthenticated();
	}
	
	public void SetNewDataArrivedFromBackendCallback(OnNewDataArrivedFromDataStore cb)
	{
		onNewDataArrived = cb;
	}
	
	void onNewDataArrivedFromBackend()
	{
		if (onNewDataArrived != null)
		{
			onNewDataArrived();
		}
	}
}
