// Stands in for Unity's Mathf: float math helpers.
using System;

namespace UnityEngine
{
	public struct Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Infinity = float.PositiveInfinity;
		public const float NegativeInfinity = float.NegativeInfinity;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		/// <summary>
		/// Always the smallest denormal here, while Unity uses the smallest normal float on
		/// platforms that flush denormals to zero.
		/// </summary>
		public static readonly float Epsilon = float.Epsilon;

		public static float Sin(float f)
		{
			return (float)Math.Sin(f);
		}

		public static float Cos(float f)
		{
			return (float)Math.Cos(f);
		}

		public static float Acos(float f)
		{
			return (float)Math.Acos(f);
		}

		public static float Atan2(float y, float x)
		{
			return (float)Math.Atan2(y, x);
		}

		public static float Sqrt(float f)
		{
			return (float)Math.Sqrt(f);
		}

		public static float Abs(float f)
		{
			return Math.Abs(f);
		}

		public static int Abs(int value)
		{
			return Math.Abs(value);
		}

		public static float Min(float a, float b)
		{
			return a < b ? a : b;
		}

		public static float Min(params float[] values)
		{
			if (values.Length == 0)
				return 0f;
			float min = values[0];
			foreach (var v in values)
				min = Min(min, v);
			return min;
		}

		public static int Min(int a, int b)
		{
			return a < b ? a : b;
		}

		public static int Min(params int[] values)
		{
			if (values.Length == 0)
				return 0;
			int min = values[0];
			foreach (var v in values)
				min = Min(min, v);
			return min;
		}

		public static float Max(float a, float b)
		{
			return a > b ? a : b;
		}

		public static float Max(params float[] values)
		{
			if (values.Length == 0)
				return 0f;
			float max = values[0];
			foreach (var v in values)
				max = Max(max, v);
			return max;
		}

		public static int Max(int a, int b)
		{
			return a > b ? a : b;
		}

		public static int Max(params int[] values)
		{
			if (values.Length == 0)
				return 0;
			int max = values[0];
			foreach (var v in values)
				max = Max(max, v);
			return max;
		}

		public static float Pow(float f, float p)
		{
			return (float)Math.Pow(f, p);
		}

		public static float Ceil(float f)
		{
			return (float)Math.Ceiling(f);
		}

		public static float Floor(float f)
		{
			return (float)Math.Floor(f);
		}

		/// <summary>Rounds to the nearest integer; halves go to the even one, as in Unity.</summary>
		public static float Round(float f)
		{
			return (float)Math.Round(f);
		}

		public static int CeilToInt(float f)
		{
			return (int)Math.Ceiling(f);
		}

		public static int FloorToInt(float f)
		{
			return (int)Math.Floor(f);
		}

		public static int RoundToInt(float f)
		{
			return (int)Math.Round(f);
		}

		public static float Sign(float f)
		{
			return f >= 0f ? 1f : -1f;
		}

		public static float Clamp(float value, float min, float max)
		{
			if (value < min)
				return min;
			return value > max ? max : value;
		}

		public static int Clamp(int value, int min, int max)
		{
			if (value < min)
				return min;
			return value > max ? max : value;
		}

		public static float Clamp01(float value)
		{
			return Clamp(value, 0f, 1f);
		}

		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Clamp01(t);
		}

		public static float LerpUnclamped(float a, float b, float t)
		{
			return a + (b - a) * t;
		}

		/// <summary>True when the two values differ by less than a small tolerance relative to their size.</summary>
		public static bool Approximately(float a, float b)
		{
			return Abs(b - a) < Max(1E-06f * Max(Abs(a), Abs(b)), Epsilon * 8f);
		}

		public static float Repeat(float t, float length)
		{
			return Clamp(t - Floor(t / length) * length, 0f, length);
		}

		public static float PingPong(float t, float length)
		{
			t = Repeat(t, length * 2f);
			return length - Abs(t - length);
		}

		/// <summary>2D gradient noise in [0, 1], smooth and repeatable for the same coordinates.</summary>
		public static float PerlinNoise(float x, float y)
		{
			// The result is clamped to [0, 1] here, while Unity's PerlinNoise may return values
			// slightly below 0 or above 1.
			int xi = FloorToInt(x), yi = FloorToInt(y);
			float xf = x - xi, yf = y - yi;
			float u = Fade(xf), v = Fade(yf);
			float n00 = Gradient(xi, yi, xf, yf);
			float n10 = Gradient(xi + 1, yi, xf - 1f, yf);
			float n01 = Gradient(xi, yi + 1, xf, yf - 1f);
			float n11 = Gradient(xi + 1, yi + 1, xf - 1f, yf - 1f);
			float n = LerpUnclamped(LerpUnclamped(n00, n10, u), LerpUnclamped(n01, n11, u), v);
			return Clamp01(n * 0.5f + 0.5f);
		}

		private static float Fade(float t)
		{
			return t * t * t * (t * (t * 6f - 15f) + 10f);
		}

		private static float Gradient(int xi, int yi, float x, float y)
		{
			unchecked
			{
				uint h = (uint)(xi * 374761393 + yi * 668265263);
				h = (h ^ (h >> 13)) * 1274126177u;
				switch ((h >> 16) & 7)
				{
					case 0: return x + y;
					case 1: return -x + y;
					case 2: return x - y;
					case 3: return -x - y;
					case 4: return x;
					case 5: return -x;
					case 6: return y;
					default: return -y;
				}
			}
		}
	}
}
