using UnityEngine;

/// <summary>
/// The cloud data store each platform uses, and the player name the editor saves under.
/// </summary>
public class SolnoLioConfig : MonoBehaviour
{
	public SolnoLioWebDataStoreType webDSEditor = SolnoLioWebDataStoreType.NONE;
	public SolnoLioWebDataStoreType webDSIOS = SolnoLioWebDataStoreType.NONE;
	public SolnoLioWebDataStoreType webDSAndroid = SolnoLioWebDataStoreType.NONE;
	public string editorTestPlayerName;
}
