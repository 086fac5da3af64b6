using System;
using System.Collections.Generic;
using BattleMechs.Client.Api;
using BattleMechs.Client.Api.V1;
using BattleMechs.Client.Api.V1.Clans;
using BattleMechs.Client.Api.V1.Players;
using Game.Core;

namespace BattleMechs.Client
{
	/// <summary>
	/// The other players' profiles (RestApiClient.FriendResource), asked of the hangar.
	/// </summary>
	public class FriendResource : AbstractResource
	{
		public FriendResource() : base("friend") { }

		/// <summary>
		/// The profiles of the players (of any store) with these ids.
		/// </summary>
		public Holder GetFriendsInfoMultiStore(List<string> playerIds, Action<GetPlayersResponse> onSuccess, ErrorCallback onError)
		{
			var request = new GetPlayerInfoRequest { PlayerIds = playerIds };
			return ApplicationContext.HangarClient.Request(Routing.Player.GetPlayerInfo, request, onSuccess, onError);
		}
	}
}
