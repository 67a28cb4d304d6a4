// Stands in for UnityEngine.Time: a fixed 1/30 s of game time a frame, so every run is the same.
namespace UnityEngine
{
	public static class Time
	{
		public const float FrameSeconds = 1f / 30f;
		static float s_time, s_realtime, s_timeScale = 1f;
		static int s_frame;

		public static float deltaTime { get { return FrameSeconds * s_timeScale; } }
		public static float unscaledDeltaTime { get { return FrameSeconds; } }
		public static float time { get { return s_time; } }
		public static float realtimeSinceStartup { get { return s_realtime; } }
		public static float timeScale { get { return s_timeScale; } set { s_timeScale = value; } }
		public static int frameCount { get { return s_frame; } }

		internal static void Advance() { s_frame++; s_time += deltaTime; s_realtime += FrameSeconds; }
		internal static void Reset() { s_time = 0f; s_realtime = 0f; s_timeScale = 1f; s_frame = 0; }
	}
}
