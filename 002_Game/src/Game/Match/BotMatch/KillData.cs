/*
 * A killer's last kill time in milliseconds and current streak count.
 */
namespace Game.Match.BotMatch
{
	public struct KillData
	{
		public readonly int KillTime;

		public readonly short TimeoutIndex;

		public KillData(int killTime, short timeoutIndex)
		{
			KillTime = killTime;
			TimeoutIndex = timeoutIndex;
		}
	}
}
