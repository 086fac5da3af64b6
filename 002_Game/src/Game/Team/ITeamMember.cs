/*
 * A team member with an index, whose team is set through SetTeam and whose team changes raise an
 * event.
 */
using System;

namespace Game.Team
{
    public interface ITeamMember
    {
        Team Team { get; }

        int Index { get; set; }

        void SetTeam(Team team);
        
        event Action<Team, ITeamMember> TeamChangedEvent;
    }
}
