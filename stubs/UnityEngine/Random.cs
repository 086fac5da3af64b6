// Stands in for Unity's Random: seeded pseudo-random numbers.
using System;

namespace UnityEngine
{
	public static class Random
	{
		private static System.Random _random = new System.Random();

		/// <summary>Restarts the sequence from the seed, so the same seed gives the same numbers.</summary>
		public static void InitState(int seed)
		{
			_random = new System.Random(seed);
		}

		/// <summary>A number in [0, 1], both ends included.</summary>
		public static float value
		{
			get { return (float)(_random.Next(0, 16777217) / 16777216.0); }
		}

		/// <summary>A float in [min, max], both ends included.</summary>
		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		/// <summary>An int in [min, max), the maximum excluded (min when max is not above it).</summary>
		public static int Range(int min, int max)
		{
			return max > min ? _random.Next(min, max) : min;
		}
	}
}
