/// <summary>
/// A singleton GUI screen: Initialize runs when it wakes and Destroy when it is destroyed.
/// </summary>
public abstract class MonoBehaviorSingletonGUI3D<T> : MonoBehaviorSingleton<T> where T : UnityEngine.MonoBehaviour
{
	protected abstract override void Initialize();

	protected abstract void Destroy();

	private void OnDestroy()
	{
		Destroy();
	}
}
