/*
 * Match that carries a settable team, where Team.Team names the Team type in the Game.Team
 * namespace.
 */
using Game.Team;

namespace Game.Match
{
    public interface ITeamMatch
    {
        Team.Team team { get; set; }
    }
}
