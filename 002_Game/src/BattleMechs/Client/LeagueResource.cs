using System;
using System.Collections.Generic;
using BattleMechs.Client.Api.V1;
using BattleMechs.Client.Api.V1.Leagues;
using Game.Core;

namespace BattleMechs.Client
{
	/// <summary>
	/// League calls: scoreboards, divisions and rewards, sent through HangarClient on the league routes.
	/// </summary>
	public class LeagueResource : AbstractResource
	{
		public LeagueResource() : base("leagues")
		{
		}

		public Holder GetTopPlayersScoreboard(Action<DivisionScoreboard> onSuccess, ErrorCallback onError)
		{
			return ApplicationContext.HangarClient.Request(Routing.Leagues.GetTopPlayersScoreboard, null, onSuccess, onError);
		}

		/// <summary>
		/// The player's own division with its members.
		/// </summary>
		public Holder GetCurrentDivisionScoreboard(Action<DivisionScoreboard> onSuccess, ErrorCallback onError)
		{
			return ApplicationContext.HangarClient.Request(Routing.Leagues.GetCurrentDivisionScoreboard, null, onSuccess, onError);
		}

		public Holder GetDivisions(Action<DivisionsConfig> onSuccess, ErrorCallback onError)
		{
			return ApplicationContext.HangarClient.Request(Routing.Leagues.GetDivisions, null, onSuccess, onError);
		}

		/// <summary>
		/// The entries of the given players, each in its own division.
		/// </summary>
		public Holder GetPlayersScoreboard(List<string> playerIds, Action<DivisionScoreboard> onSuccess, ErrorCallback onError)
		{
			var command = new GetPlayersScoreboardCommand {PlayerIds = playerIds};
			return ApplicationContext.HangarClient.Request(Routing.Leagues.GetPlayersScoreboard, command, onSuccess, onError);
		}

		/// <summary>
		/// The season and division rewards waiting for the player, and the end of the current season.
		/// </summary>
		public Holder GetLeagueRewards(Action<LeagueRewardsResponse> onSuccess, ErrorCallback onError)
		{
			return ApplicationContext.HangarClient.Request(Routing.Leagues.GetRewards, null, onSuccess, onError);
		}

		/// <summary>
		/// Claims the end-of-season reward: the transaction that hands it to the player.
		/// </summary>
		public Holder GetSeasonReward(Action<EndSeasonTransaction> onSuccess, ErrorCallback onError)
		{
#pragma warning disable 618 // the season reward of personal leagues still goes this way
			return ApplicationContext.HangarClient.Request(Routing.Leagues.GetEndSeasonTransaction, null, onSuccess, onError);
#pragma warning restore 618
		}
	}
}
