/*
 * Fetches the division list for one league type, returned as a concrete RSG Promise.
 */
using System.Collections.Generic;
using BattleMechs.Client.Api.V1.Leagues;
using RSG;

namespace MVCS.Services.Player
{
    public interface ILeagueService
    {
        Promise<List<DivisionInfo>> GetLeagues(LeagueManager.LeagueType leagueType);
    }
}
