// Part of the stand-in for the Unity engine (written from the callers): Time, driven by Engine.Frame.
namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float smoothDeltaTime { get; internal set; }
		public static float timeScale = 1f;
		public static float time { get { return (float)Engine.time; } }
		public static float realtimeSinceStartup { get { return (float)Engine.realtime; } }

		internal static void Reset() { deltaTime = 0; smoothDeltaTime = 1f / 60f; timeScale = 1f; }
	}
}
