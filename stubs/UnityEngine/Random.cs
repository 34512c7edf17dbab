// Part of the stand-in for the Unity engine (written from the callers): Random, seedable.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng = new System.Random(0);
		static int s;

		public static int seed { get { return s; } set { s = value; rng = new System.Random(value); } }
		// Ints: max exclusive; floats: max inclusive.
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
	}
}
