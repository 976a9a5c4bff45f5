/// <summary>
/// Where the player's data is saved in the cloud: nowhere, or the game's server.
/// </summary>
public enum SolnoLioWebDataStoreType
{
	NONE,
	GARVARO
}
