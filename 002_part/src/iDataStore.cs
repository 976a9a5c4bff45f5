/// <summary>
/// A cloud store of the player's saved data, as SolnoLioDataStore uses it.
/// </summary>
public interface iDataStore
{
	void OnEnable();
	void OnDisable();
	void Update();
	void ReadData(string username, BackendRes ber);
	void WriteData(string username, string data, BackendRes ber);
	void RemoveData(string username, BackendRes ber);
	bool IsAvailable();
	bool IsUserAuthenticated();
	void SetTestUserName(string userName);
}
