/*
 * Battle outcome values; Unknown comes first, so it is 0 and the default.
 */
namespace BattleMechs.Client.Api.V1.Inbox
{
    public enum Result
    {
        Unknown,
        Win,
        Lose,
        Draw,
    }
}
