/*
 * Gives the time before the next kill for a kill-streak index.
 */
namespace Game.Match.BotMatch
{
    public interface IKillTimeProvider
    {
        int GetTimeForNextKill(int killStreakIndex);
    }
}
