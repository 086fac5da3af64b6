using System.Text;

namespace Assets.Scripts.Match
{
	/// <summary>
	/// MurmurHash2 (32-bit) of a string's UTF-8 bytes: a fast hash that every client computes
	/// alike, so a match id picks the same spawn preset and capture zone everywhere.
	/// </summary>
	public static class MurmurHash2UInt32Hack
	{
		private const uint Seed = 0xc58f1a7b;
		private const uint M = 0x5bd1e995;
		private const int R = 24;

		public static uint Hash(string text)
		{
			byte[] data = Encoding.UTF8.GetBytes(text ?? string.Empty);
			int length = data.Length;
			uint h = Seed ^ (uint)length;
			int i = 0;
			for (; length - i >= 4; i += 4)
			{
				uint k = (uint)(data[i] | data[i + 1] << 8 | data[i + 2] << 16 | data[i + 3] << 24);
				k *= M;
				k ^= k >> R;
				k *= M;
				h *= M;
				h ^= k;
			}

			switch (length - i)
			{
				case 3:
					h ^= (uint)(data[i] | data[i + 1] << 8) ^ (uint)data[i + 2] << 16;
					h *= M;
					break;
				case 2:
					h ^= (uint)(data[i] | data[i + 1] << 8);
					h *= M;
					break;
				case 1:
					h ^= data[i];
					h *= M;
					break;
			}

			h ^= h >> 13;
			h *= M;
			h ^= h >> 15;
			return h;
		}
	}
}
