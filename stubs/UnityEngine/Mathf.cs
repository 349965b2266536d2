// Stand-in for the Unity engine: float maths helpers.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;
		public const float PI = (float)Math.PI;
		public const float Rad2Deg = 360f / (PI * 2f);

		public static float Floor(float f) => (float)Math.Floor(f);

		public static int FloorToInt(float f) => (int)Math.Floor(f);

		public static float Abs(float f) => Math.Abs(f);

		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;

		public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;

		public static float Clamp01(float value) => Clamp(value, 0f, 1f);

		public static float Min(float a, float b) => a < b ? a : b;

		public static float Max(float a, float b) => a > b ? a : b;

		public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
	}
}
