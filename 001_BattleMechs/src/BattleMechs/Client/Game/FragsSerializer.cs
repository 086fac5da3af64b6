using System;

namespace BattleMechs.Client.Game
{
	/// <summary>
	/// На сервере хранится в состоянии фрагов в эффекте dead. Хранится в формате unsigned short.
	/// 16 битов, с 15 по 0 (последний считается с нуля).
	/// Знак(бит 9)( 1 - отрицательное, 0 - положительное)
	/// Количество фрагов (биты с 0 по 8)
	/// Сессия(биты с 15 по 10)
	///
	/// Сессия обязательна для того, чтоб отличать фраги убитых в этом бою от таких же фрагов убитых в предыдущем бою, потому что смерть воспроизводится на клиенте в момент получения эффекта, 
	/// к этому времени смерть предыдущего боя могла ещё не восроизвестись. В этом случае фраги подсчитаются два раза
	/// </summary>
	public static class FragsSerializer
	{
		const ushort FragsSignMask = 1 << 9;
		const ushort FragsMask = (1 << 9) - 1;

		/// <summary>
		/// Example: Serialize(5, -3) = 5&lt;&lt;10 | 1&lt;&lt;9 | 3 = 5635. Only 6 session bits and
		/// 9 count bits survive, so a count of 600 keeps 600 &amp; 511 = 88. Math.Abs throws
		/// OverflowException for int.MinValue.
		/// </summary>
		public static ushort Serialize(int sessionId, int fragsCount)
		{
			var sign = fragsCount < 0 ? 1 : 0;
			var fragsCountAbs = Math.Abs(fragsCount);
            return (ushort) ((sessionId << 10) | (sign << 9) | ((fragsCountAbs) & FragsMask));
        }

        /// <summary>
        /// SessionId comes out in 0..63. A zero count decodes as 0 whether or not the sign bit is
        /// set.
        /// </summary>
        public static Frags Deserialize(ushort data)
        {
            int dataSign = (data & FragsSignMask) > 0 ? -1 : 1;
            var value = new Frags {
	            SessionId = (data >> 10),
	            Count = (data & FragsMask) * dataSign
            };
            return value;
        }
	}
}
