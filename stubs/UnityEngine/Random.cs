// Stand-in for the Unity engine (not available here): only what the game's files call.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random rnd = new System.Random();

		// Integer range excludes max; float range includes it.
		public static int Range(int min, int max)
		{
			return max <= min ? min : rnd.Next(min, max);
		}

		public static float Range(float min, float max)
		{
			return min + (float)rnd.NextDouble() * (max - min);
		}
	}
}
