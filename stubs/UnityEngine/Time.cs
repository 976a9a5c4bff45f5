// Stand-in for UnityEngine.Time: the clocks that Host.Frame advances.
namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }

		internal static void Advance(float delta)
		{
			frameCount++;
			deltaTime = delta;
			time += delta;
			realtimeSinceStartup += delta;
		}

		internal static void Reset()
		{
			time = 0f;
			deltaTime = 0f;
			realtimeSinceStartup = 0f;
			frameCount = 0;
		}
	}
}
