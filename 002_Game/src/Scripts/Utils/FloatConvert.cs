namespace Scripts.Utils
{
	/// <summary>
	/// A float within a range as a fixed-width uint: 0 is the range's start, all ones its end.
	/// </summary>
	public static class FloatConvert
	{
		/// <summary>
		/// invRange is 1 / the range's length; values outside the range are clamped to it.
		/// </summary>
		public static uint ToUint(float value, float min, float invRange, int bits)
		{
			uint max = MaxValue(bits);
			float part = (value - min) * invRange;
			part = part < 0f ? 0f : part > 1f ? 1f : part;
			return (uint)(part * max + 0.5f);
		}

		public static float FromUint(uint value, float min, float range, int bits)
		{
			return min + range * value / MaxValue(bits);
		}

		private static uint MaxValue(int bits)
		{
			return bits >= 32 ? uint.MaxValue : (1u << bits) - 1u;
		}
	}
}
