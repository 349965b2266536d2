// Stand-in for the Unity engine: Random, backed by one System.Random that InitState replaces with a seeded one.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random generator = new System.Random();

		public static void InitState(int seed)
		{
			generator = new System.Random(seed);
		}

		public static int Range(int min, int max)
		{
			if (min == max)
				return min;
			return generator.Next(min, max);
		}
	}
}
