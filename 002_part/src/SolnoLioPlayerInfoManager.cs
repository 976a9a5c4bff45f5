/*
 * Builds a profile of string fields from a player's details and sends it to the game's server
 * under the player's id; a failed send is only logged as a warning.
 */
using System.Collections.Generic;
using UnityEngine;
using GarvaRo;

/// <summary>
/// Records the players' profiles with the game's server.
/// </summary>
public class SolnoLioPlayerInfoManager
{
	private static SolnoLioPlayerInfoManager instance;

	public static SolnoLioPlayerInfoManager Instance
	{
		get
		{
			if (instance == null)
				instance = new SolnoLioPlayerInfoManager();
			return instance;
		}
	}

	public void AddPlayerInfo(string id, string deviceId, string name, string username, bool isMale, string birthday, string email, string location, string locationId)
	{
		Dictionary<string, string> profile = new Dictionary<string, string>();
		profile["deviceId"] = deviceId;
		profile["name"] = name;
		profile["username"] = username;
		// Sent as bool.ToString(), so the text is "True" or "False".
		profile["isMale"] = isMale.ToString();
		profile["birthday"] = birthday;
		profile["email"] = email;
		profile["location"] = location;
		profile["locationId"] = locationId;
		Server.AddPlayerInfo(id, profile, OnPlayerInfoAdded);
	}

	/// <summary>
	/// The server hands the id back, so the warning names the player whose record failed.
	/// </summary>
	private void OnPlayerInfoAdded(bool finishOk, string error, string id)
	{
		if (!finishOk)
			Debug.LogWarning("SolnoLioPlayerInfoManager. Cannot record player " + id + ": " + error);
	}
}
