// Stands in for UnityEngine.Random: Unity's ranges (int max exclusive, float max inclusive) over System.Random with a
// fixed seed, set again by Player.Reset, so every run is the same.
namespace UnityEngine
{
	public static class Random
	{
		const int FixedSeed = 20161214;
		static System.Random s_random = new System.Random(FixedSeed);
		public static int seed { set { s_random = new System.Random(value); } }
		public static int Range(int min, int max) { return max <= min ? min : s_random.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)s_random.NextDouble() * (max - min); }
		public static float value { get { return (float)s_random.NextDouble(); } }
		internal static void Reset() { seed = FixedSeed; }
	}
}
