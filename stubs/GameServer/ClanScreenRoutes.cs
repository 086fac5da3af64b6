// Stands in for the game server's clan league top, as the clan screen's clan list asks for it.
using System.Collections.Generic;
using BattleMechs.Client.Api.V1;
using BattleMechs.Client.Api.V1.Clans;

namespace GameServer
{
	internal sealed partial class Routes
	{
		private void AddClanScreenRoutes()
		{
			_handlers[Routing.Clans.GetLeagueTop] = (p, read) => LeagueTop((GetClanLeagueTopQuery)read(typeof(GetClanLeagueTopQuery)));
		}

		/// <summary>
		/// The other clans by their score, rated 1, 2, ... (no country or league is kept for them).
		/// </summary>
		private object LeagueTop(GetClanLeagueTopQuery query)
		{
			var top = new List<Clan>(_otherClans);
			top.Sort((a, b) => b.Score.CompareTo(a.Score));
			return new GetClanLeagueTopResponse { Clans = top.ConvertAll(c => new ClanPositionInTop { Clan = c, Rating = top.IndexOf(c) + 1 }) };
		}
	}
}
