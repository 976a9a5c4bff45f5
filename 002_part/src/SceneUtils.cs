using UnityEngine;

namespace GUI3D
{
	public static class SceneUtils
	{
		/// <summary>The scene the runs take place in.</summary>
		public const string InGameLevelName = "InGame";

		public static bool IsCurrentSceneInGame()
		{
			return Application.loadedLevelName == InGameLevelName;
		}
	}
}
