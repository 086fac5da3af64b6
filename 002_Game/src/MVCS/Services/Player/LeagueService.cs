using System.Collections.Generic;
using BattleMechs.Client.Api.V1.Leagues;
using Game.Core;
using RestClient;
using RSG;

namespace MVCS.Services.Player
{
	/// <summary>
	/// The leagues of a kind, from the divisions MenuContext.LeagueManager loads; a failed load
	/// rejects with its ResourceException.
	/// </summary>
	public class LeagueService : ILeagueService
	{
		public Promise<List<DivisionInfo>> GetLeagues(LeagueManager.LeagueType leagueType)
		{
			var promise = new Promise<List<DivisionInfo>>();
			MenuContext.LeagueManager.GetDivisions(
				config => promise.Resolve(MenuContext.LeagueManager.Leagues[leagueType]),
				(status, code, message) => promise.Reject(new ResourceException(status, code, message)));
			return promise;
		}
	}
}
