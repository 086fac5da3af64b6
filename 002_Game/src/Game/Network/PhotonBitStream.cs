namespace Game.Network
{
	/// <summary>
	/// Values packed by bit width into one buffer: SendNext appends the low bits of a value,
	/// RecieveNext reads them back in the order they were sent.
	/// </summary>
	public struct PhotonBitStream
	{
		private byte[] _data;
		private int _writeBit;
		private int _readBit;

		/// <summary>
		/// Appends the lowest bits of the value (1 to 32).
		/// </summary>
		public void SendNext(uint value, int bits)
		{
			int needed = (_writeBit + bits + 7) >> 3;
			if (_data == null || _data.Length < needed)
			{
				var data = new byte[System.Math.Max(needed, _data == null ? 16 : _data.Length * 2)];
				if (_data != null)
				{
					System.Array.Copy(_data, data, _data.Length);
				}
				_data = data;
			}

			for (int i = 0; i < bits; i++, _writeBit++)
			{
				if (((value >> i) & 1u) != 0)
				{
					_data[_writeBit >> 3] |= (byte)(1 << (_writeBit & 7));
				}
			}
		}

		/// <summary>
		/// The next value of this width; bits past what was sent read as 0.
		/// </summary>
		public uint RecieveNext(int bits)
		{
			uint value = 0;
			for (int i = 0; i < bits; i++, _readBit++)
			{
				if (_readBit < _writeBit && (_data[_readBit >> 3] & (1 << (_readBit & 7))) != 0)
				{
					value |= 1u << i;
				}
			}

			return value;
		}
	}
}
