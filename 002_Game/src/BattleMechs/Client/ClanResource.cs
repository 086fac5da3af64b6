using System;
using BattleMechs.Client.Api;
using BattleMechs.Client.Api.V1;
using BattleMechs.Client.Api.V1.Clans;
using BattleMechs.Client.Api.V1.Players;
using Game.Core;

namespace BattleMechs.Client
{
	/// <summary>
	/// Clan calls: like the player's clan invites, they go through HangarClient with full paths.
	/// </summary>
	public class ClanResource : AbstractResource
	{
		public ClanResource() : base("clan")
		{
		}

		/// <summary>
		/// Server-wide clan rules (level gates, sizes, prices, name limits).
		/// </summary>
		public Holder GetSettings(Action<GetClanSettingsResponse> onSuccess, ErrorCallback onError)
		{
			return ApplicationContext.HangarClient.Request(Routing.Clans.Settings, null, onSuccess, onError);
		}

		/// <summary>
		/// The player's own clan with its participants; a null clan means the player is in none.
		/// </summary>
		public Holder GetMyClanDetails(Action<GetClanDetailsResponse> onSuccess, ErrorCallback onError)
		{
			return ApplicationContext.HangarClient.Request("v1/clan/my-clan", null, onSuccess, onError);
		}

		/// <summary>
		/// The player's requests to join clans, in the window from start to end (both inclusive).
		/// </summary>
		public Holder GetMyRequestsToClan(int start, int end, Action<GetPlayerRequestsToClanResponse> onSuccess, ErrorCallback onError)
		{
			var query = new GetPlayerRequestsToClanQuery {Window = new Window(start, end)};
			return ApplicationContext.HangarClient.Request("v1/player/requests", query, onSuccess, onError);
		}

		/// <param name="source">Where in the game the player asked to join.</param>
		public Holder CreateJoinToClanRequest(long clanId, string source, Action onSuccess, ErrorCallback onError)
		{
			var command = new CreateJoinToClanRequestCommand {ClanId = clanId, Source = source};
			return ApplicationContext.HangarClient.Request("v1/clan/create-join-request", command, onSuccess, onError);
		}

		public Holder CancelJoinToClanRequest(long clanId, string source, Action onSuccess, ErrorCallback onError)
		{
			var command = new CancelJoinToClanRequestCommand {ClanId = clanId, Source = source};
			return ApplicationContext.HangarClient.Request("v1/clan/cancel-join-request", command, onSuccess, onError);
		}
	}
}
