/*
 * Match states, from not started through in progress to a result, an abort or connection issues.
 */
namespace Game.Match
{
    public enum MatchState
    {
        NotStarted,
        InProgress,
        Victory,
        Defeat,
        Draw,
        Abort,
        ConnectionIssues
    }
}
