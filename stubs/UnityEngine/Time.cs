// Stand-in for UnityEngine.Time: the clocks that Host.Frame advances. The game's clock (time,
// deltaTime) runs at timeScale; the real one does not.
namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale = 1f;

		internal static void Advance(float delta)
		{
			frameCount++;
			deltaTime = delta * timeScale;
			unscaledDeltaTime = delta;
			time += deltaTime;
			realtimeSinceStartup += delta;
		}

		internal static void Reset()
		{
			time = 0f;
			deltaTime = 0f;
			unscaledDeltaTime = 0f;
			realtimeSinceStartup = 0f;
			frameCount = 0;
			timeScale = 1f;
		}
	}
}
