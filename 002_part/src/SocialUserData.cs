using System.Reflection;
using UnityEngine;

/// <summary>
/// The logged-in player's Facebook profile; Save keeps it in PlayerPrefs for the next session.
/// </summary>
public class SocialUserData
{
	public string Id;
	public string Name;
	public string Username;
	public string Gender;
	public string Birthday;
	public string Email;
	public string Location;
	public string LocationId;
	public string Picture;

	public void Save()
	{
		foreach (FieldInfo field in GetType().GetFields())
			PlayerPrefs.SetString("SocialUserData." + field.Name, (string)field.GetValue(this));
	}

	public void Load()
	{
		foreach (FieldInfo field in GetType().GetFields())
			field.SetValue(this, PlayerPrefs.GetString("SocialUserData." + field.Name, null));
	}
}
