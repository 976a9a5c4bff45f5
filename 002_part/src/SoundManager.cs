using UnityEngine;

namespace GUI3D
{
	/// <summary>
	/// The game's sounds in lists: each list is a child object, active while its scene uses it,
	/// holding an audio source per sound whose clip is named after the sound's id.
	/// </summary>
	public class SoundManager : MonoBehaviorSingleton<SoundManager>
	{
		public bool IsSoundListActive(string listName)
		{
			var list = transform.Find(listName);
			return list != null && list.gameObject.activeInHierarchy;
		}

		public void PlayGui(SndIdInGame id)
		{
			Play("SoundListInGame", id.ToString());
		}

		public void PlayGui(SndIdMenu id)
		{
			Play("SoundListMenu", id.ToString());
		}

		private void Play(string listName, string soundName)
		{
			foreach (var source in transform.Find(listName).GetComponentsInChildren<AudioSource>())
				if (source.clip.name == soundName)
					source.Play();
		}
	}
}
