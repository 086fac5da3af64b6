/*
 * Fetches the hangar profiles of a list of player ids; each attempt the base request makes calls
 * DoRequest, which builds a new GetPlayerInfoRequest from the stored list.
 */
using System;
using System.Collections.Generic;
using BattleMechs.Client;
using BattleMechs.Client.Api.V1;
using BattleMechs.Client.Api.V1.Clans;
using BattleMechs.Client.Api.V1.Players;

namespace Game.Core
{
	/// <summary>
	/// Asks the hangar for the profiles of the given players, trying again until it has them.
	/// </summary>
	public sealed class GetPlayersInfoRequest : SimpleGuaranteedRequest<GetPlayersResponse, GetPlayersInfoRequest>
	{
		/// <summary>
		/// Handed to the base request as its timeouts; they are shared by every instance.
		/// </summary>
		private static readonly float[] _timeouts = { 5f, 10f, 10f, 10f, 30f };

		private readonly List<string> _playerIds;

		public GetPlayersInfoRequest(List<string> playerIds, OnSuccess onSuccess)
			: base(onSuccess, null, -1, _timeouts)
		{
			// The caller's list is kept by reference, not copied.
			_playerIds = playerIds;
		}

		protected override Holder DoRequest(Action<GetPlayersResponse> onSuccess, ErrorCallback onFailure)
		{
			var request = new GetPlayerInfoRequest {PlayerIds = _playerIds};
			// The returned holder lets the base request release this attempt.
			return ApplicationContext.HangarClient.Request(Routing.Player.GetPlayerInfo, request, onSuccess, onFailure);
		}
	}
}
