using System;

namespace Game.Secure
{
	/// <summary>
	/// A float kept in memory only masked with a key, so that memory scanners don't find the plain
	/// value. UpdateKey masks it anew with a fresh key.
	/// </summary>
	public class SecureFloat
	{
		private static readonly Random _keys = new Random();

		private int _key;
		private int _masked;

		public SecureFloat()
		{
			UpdateKey();
		}

		public float Value
		{
			get { return BitConverter.ToSingle(BitConverter.GetBytes(_masked ^ _key), 0); }
			set { _masked = BitConverter.ToInt32(BitConverter.GetBytes(value), 0) ^ _key; }
		}

		public void UpdateKey()
		{
			var value = Value;
			lock (_keys)
				_key = _keys.Next(int.MinValue, int.MaxValue);
			Value = value;
		}
	}
}
