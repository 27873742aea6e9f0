// Stand-in for Unity's Time: a simulated clock that Engine.RunFrame advances.
namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale = 1f;

		internal static void Advance(float dt)
		{
			deltaTime = dt * timeScale;
			time += deltaTime;
			frameCount++;
		}

		internal static void Reset()
		{
			time = 0;
			deltaTime = 0;
			frameCount = 0;
			timeScale = 1f;
		}
	}
}
