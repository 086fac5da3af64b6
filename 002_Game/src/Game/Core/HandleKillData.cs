/*
 * Immutable record of one kill's outcome: streak size, kill time, timeout until the next kill, and
 * token change, all fixed at construction.
 */
namespace Game.Core
{
    public struct HandleKillData
    {
        public readonly short StreakSize;
        public readonly int KillTime;
        public readonly int NextKillTimeout;
        public readonly short TokensDelta;

        public HandleKillData(short streakSize, int killTime, int nextKillTimeout, short tokensDelta)
        {
            StreakSize = streakSize;
            KillTime = killTime;
            NextKillTimeout = nextKillTimeout;
            TokensDelta = tokensDelta;
        }
    }
}
