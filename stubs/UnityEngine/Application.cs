// Part of the stand-in for the Unity engine (written from the callers): Application.
namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static bool isEditor { get { return false; } }

		// Loads at the end of the frame, from Engine.Scenes.
		public static void LoadLevel(string name) { Engine.pendingLoad = name; }
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}
}
