using UnityEngine;

/// <summary>
/// A singleton that makes its own object the first time Instance is read and none exists.
/// IsAvailable tells whether one exists without making it.
/// </summary>
public class MonoBehaviorSingletonCreate<T> : MonoBehaviorSingleton<T> where T : MonoBehaviour
{
	public static new T Instance
	{
		get
		{
			if (!IsAvailable())
			{
				var go = new GameObject(typeof(T).Name);
				DontDestroyOnLoad(go);
				go.AddComponent<T>();
			}
			return MonoBehaviorSingleton<T>.Instance;
		}
	}
}
