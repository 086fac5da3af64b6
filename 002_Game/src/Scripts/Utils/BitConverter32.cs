namespace Scripts.Utils
{
	/// <summary>
	/// A float's 32 bits as a uint and back.
	/// </summary>
	public static class BitConverter32
	{
		public static uint ToUint(float value)
		{
			return (uint)System.BitConverter.SingleToInt32Bits(value);
		}

		public static float ToFloat(uint value)
		{
			return System.BitConverter.Int32BitsToSingle((int)value);
		}
	}
}
