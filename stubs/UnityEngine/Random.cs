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
			if (min > max)
				return generator.Next(max + 1, min + 1);
			return generator.Next(min, max);
		}

		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		public static float value
		{
			get { return generator.Next(0, 16777217) / 16777216f; }
		}
	}
}
