/// <summary>
/// A singleton GUI screen: Initialize runs when it wakes and Destroy when it is destroyed.
/// </summary>
public class MonoBehaviorSingletonGUI3D<T> : MonoBehaviorSingleton<T> where T : UnityEngine.MonoBehaviour
{
	protected virtual void Destroy()
	{
	}

	private void OnDestroy()
	{
		Destroy();
	}
}
