using UnityEngine;

/// <summary>
/// Saved game data: every value lives in PlayerPrefs under the data class's name, so it survives
/// a restart.
/// </summary>
public class GameDataBase<T> where T : GameDataBase<T>, new()
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
				instance = new T();
			return instance;
		}
	}

	protected int GetInt(string key)
	{
		return PlayerPrefs.GetInt(typeof(T).Name + "." + key, 0);
	}

	protected void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(typeof(T).Name + "." + key, value);
	}
}
