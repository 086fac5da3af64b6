// Stands in for the game server's clan screen routes: the clan league top, the clan's requests and
// invites, leaving and disbanding, and the clan's festival info.
using System.Collections.Generic;
using BattleMechs.Client.Api.V1;
using BattleMechs.Client;
using BattleMechs.Client.Api.V1.Clans;
using BattleMechs.Client.Api.V1.Festival;
using BattleMechs.Client.Message;

namespace GameServer
{
	internal sealed partial class Routes
	{
		private void AddClanScreenRoutes()
		{
			_handlers[Routing.Clans.GetLeagueTop] = (p, read) => LeagueTop((GetClanLeagueTopQuery)read(typeof(GetClanLeagueTopQuery)));
			// Nobody asks to join the player's clan and it invites nobody.
			_handlers[ClanResource.ClanRequestsRoute] = (p, read) => new GetClanRequestsOfMembershipResponse { Requests = new List<ClanRequestsOfMembership>() };
			_handlers[ClanResource.ClanInvitesRoute] = (p, read) => new GetClanInvitesOfMembershipResponse { Invites = new List<InviteToClan>() };
			_handlers[ClanResource.LeaveClanRoute] = (p, read) => LeaveClan();
			_handlers[ClanResource.RemoveClanRoute] = (p, read) => LeaveClan();
			// No festival activity (such as the clan expansion) runs for the clan.
			_handlers[Routing.Clans.Festival.GetInfo] = (p, read) => new FestivalInfo { Funds = new List<Money>() };
		}

		/// <summary>
		/// The player leaves his clan (or disbands it): he is in none afterwards.
		/// </summary>
		private object LeaveClan()
		{
			if (_clan == null)
				return Refused(ResponseError.NOT_FOUND, "The player has no clan");
			_clan = null;
			return null;
		}

		/// <summary>
		/// The other clans of the league asked (any without one) by their score, rated 1, 2, ...
		/// (no country is kept for them).
		/// </summary>
		private object LeagueTop(GetClanLeagueTopQuery query)
		{
			List<Clan> top = _otherClans.FindAll(c => string.IsNullOrEmpty(query.League) || ClanLeague(c.Score).Division.League == query.League);
			top.Sort((a, b) => b.Score.CompareTo(a.Score));
			return new GetClanLeagueTopResponse { Clans = top.ConvertAll(c => new ClanPositionInTop { Clan = c, Rating = top.IndexOf(c) + 1 }) };
		}
	}
}
