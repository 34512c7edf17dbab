// Part of the stand-in for the Unity engine (written from the callers): Resources.Load gives blank placeholders (there is no art).
using System;

namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (systemTypeInstance == typeof(AudioClip)) return new AudioClip { name = path };
			return new Texture2D { name = path };
		}
	}
}
