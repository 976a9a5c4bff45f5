using UnityEngine;

namespace GUI3D
{
	/// <summary>
	/// Pauses the game by stopping its clock.
	/// </summary>
	public class PauseManager : MonoBehaviorSingleton<PauseManager>
	{
		public void SetPause(bool pause)
		{
			Time.timeScale = pause ? 0f : 1f;
		}
	}
}
