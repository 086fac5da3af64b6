/*
 * Reinterprets bits between float and integer types without numeric conversion. It writes one
 * overlapping field of an explicit-layout struct and reads another at the same offset. For
 * example, ToInt(1.0f) gives 1065353216, which is 0x3F800000.
 */
using System.Runtime.InteropServices;

namespace BattleMechs.Client.Game.Utils
{
	[StructLayout(LayoutKind.Explicit)]
	public struct BitConverter32
	{
		[FieldOffset(0)]
		private readonly int intValue;

		[FieldOffset(0)]
		private readonly uint uintValue;

		[FieldOffset(0)]
		private readonly float floatValue;

		[FieldOffset(0)]
		private readonly ulong ulongValue;

		/// <summary>
		/// The chained this() zeroes all 8 bytes first, so after a 4-byte write ToUlong sees zero
		/// high bytes. On little-endian hardware, ToFloat(ulong) reads only the low 32 bits.
		/// </summary>
		private BitConverter32(int value) : this()
		{
			this.intValue = value;
		}

		private BitConverter32(uint value) : this()
		{
			this.uintValue = value;
		}

		private BitConverter32(ulong value) : this()
		{
			this.ulongValue = value;
		}

		private BitConverter32(float value) : this()
		{
			this.floatValue = value;
		}

		public static float ToFloat(int value)
		{
			return new BitConverter32(value).floatValue;
		}

		public static float ToFloat(uint value)
		{
			return new BitConverter32(value).floatValue;
		}

		public static float ToFloat(ulong value)
		{
			return new BitConverter32(value).floatValue;
		}

		public static int ToInt(float value)
		{
			return new BitConverter32(value).intValue;
		}

		public static uint ToUint(float value)
		{
			return new BitConverter32(value).uintValue;
		}

		public static ulong ToUlong(float value)
		{
			return new BitConverter32(value).ulongValue;
		}
	}
}
