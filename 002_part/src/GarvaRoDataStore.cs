/*
 * Adapts WebDataStore.Instance to iDataStore. ReadData and WriteData check the username, store the
 * caller's callback in cb, and pass a GarvaRoRes that wraps a private handler; the handler
 * forwards the result to cb. Update drives WebDataStore.Instance each frame when it exists.
 * IsAvailable reflects only device network reachability, and authentication is always reported as
 * true.
 */
using UnityEngine;

public class GarvaRoDataStore : iDataStore {
	
	/// <summary>
	/// One callback slot shared by reads and writes. A new ReadData or WriteData replaces it, so
	/// each completion goes to whichever callback was stored last.
	/// </summary>
	BackendRes cb;
	public void OnEnable()
	{
	}
	public void OnDisable()
	{
	}
	public void Update()
	{
		if (WebDataStore.Instance != null)
			WebDataStore.Instance.Update();
	}
	public void ReadData(string username, BackendRes ber)
	{
		if(username == null)
		{
			Debug.Log("The userName of GarvaRoDataStore is not set");
			if (ber!=null) ber(false, "The userName of GarvaRoDataStore is not set");
		}
		else
		{
			cb = ber;
			WebDataStore.Instance.ReadData(username, new GarvaRoRes(onReadDataDone));
		}
		
	}
	
	public void WriteData(string username, string data, BackendRes ber)
	{
		if(username == null)
		{
			Debug.Log("The userName of GarvaRoDataStore is not set");
			if (ber!=null) ber(false, "The userName of GarvaRoDataStore is not set");
			return;
		}
		
		cb = ber;
		WebDataStore.Instance.WriteData(username, data, new GarvaRoRes(onWriteDataDone));
	}
	
	public void RemoveData(string username, BackendRes ber)
	{
		Debug.LogError("RemoveData is NOT yet supported");
		
		WebDataStore.Instance.RemoveData(username, new GarvaRoRes(onRemoveData));
		
		if (ber!=null) ber(false, string.Empty);
	}
	
	public bool IsAvailable()
	{
		if(Application.internetReachability  != NetworkReachability.NotReachable)
			return true;
		return false;
	}
	
	public bool IsUserAuthenticated()
	{
		return true;
	}

	public void SetTestUserName(string un)
	{

	}

	private void onReadDataDone (bool res, string str) { if (cb != null) cb(res, str); }
	private void onWriteDataDone(bool res, string str) { if (cb != null) cb(res, str); }
	private void onRemoveData   (bool res, string str) { if (cb != null) cb(res, str); }
}
