using UnityEngine;

/// <summary>
/// A behaviour of which the scene holds one. Instance finds it (null when there is none) and its
/// Awake runs Initialize, the hook subclasses override.
/// </summary>
public class MonoBehaviorSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
				instance = (T)FindObjectOfType(typeof(T));
			return instance;
		}
	}

	public static bool IsAvailable()
	{
		return Instance != null;
	}

	private void Awake()
	{
		instance = this as T;
		Initialize();
	}

	protected virtual void Initialize()
	{
	}
}
