// Part of the stand-in for the Unity engine (written from the callers): PlayerPrefs, kept in memory.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> prefs = new Dictionary<string, int>();

		public static int GetInt(string key) { int v; return prefs.TryGetValue(key, out v) ? v : 0; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
	}
}
