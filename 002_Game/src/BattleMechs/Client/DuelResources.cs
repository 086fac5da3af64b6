/*
 * Turns each duel action into one ApplicationContext.HangarClient.Request call: a fixed duels/
 * path, a fresh request object filled from the arguments, and the caller's success and error
 * callbacks passed straight on. The Holder that Request returns goes back to the caller unchanged.
 * The class keeps no state of its own, so any instance behaves the same, and nothing here checks
 * the arguments before they reach the request.
 */
using System;
using BattleMechs.Client.Api.V1.Duels;
using Game.Core;

namespace BattleMechs.Client
{
	/// <summary>
	/// The duel requests of the hangar server (duels/...), sent through the hangar client as the
	/// squad ones are.
	/// </summary>
	public class DuelResources
	{
		public Holder Create(Action<CreateDuelResponse> onSuccess, ErrorCallback onError)
		{
			// Passes true as the last Request argument, as RejoinAfterBattle does; every other
			// call here passes false.
			return ApplicationContext.HangarClient.Request("duels/create", new CreateDuelRequest(), onSuccess, onError, true);
		}

		public Holder Get(string duelId, Action<GetDuelResponse> onSuccess, ErrorCallback onError)
		{
			// Only Create and Get give onSuccess a typed response; the other calls take a plain
			// Action.
			return ApplicationContext.HangarClient.Request("duels/get", new GetDuelRequest { DuelId = duelId }, onSuccess, onError, false);
		}

		public Holder InviteOpponent(string duelId, string playerId, Action onSuccess, ErrorCallback onError)
		{
			return ApplicationContext.HangarClient.Request("duels/invite-opponent", new InviteDuelOpponentRequest { DuelId = duelId, PlayerId = playerId }, onSuccess, onError, false);
		}

		public Holder InviteMate(string duelId, string playerId, Action onSuccess, ErrorCallback onError)
		{
			return ApplicationContext.HangarClient.Request("duels/invite-mate", new InviteDuelMateRequest { DuelId = duelId, PlayerId = playerId }, onSuccess, onError, false);
		}

		public Holder SetPreferences(string duelId, DuelPreferences preferences, Action onSuccess, ErrorCallback onError)
		{
			// The DuelPreferences object goes into the request as given; a null id or preferences
			// is not caught here.
			return ApplicationContext.HangarClient.Request("duels/set-preferences", new SetDuelPreferencesRequest { DuelId = duelId, DuelPreferences = preferences }, onSuccess, onError, false);
		}

		public Holder ChangeTeamLeader(string duelId, string playerId, Action onSuccess, ErrorCallback onError)
		{
			return ApplicationContext.HangarClient.Request("duels/change-team-leader", new ChangeDuelTeamLeaderRequest { DuelId = duelId, PlayerId = playerId }, onSuccess, onError, false);
		}

		public Holder RejoinAfterBattle(string duelId, Action onSuccess, ErrorCallback onError)
		{
			// One of the two calls here that pass true as the final Request argument.
			return ApplicationContext.HangarClient.Request("duels/rejoin-after-battle", new RejoinDuelAfterBattleRequest { DuelId = duelId }, onSuccess, onError, true);
		}

		public Holder SetReady(string duelId, Action onSuccess, ErrorCallback onError)
		{
			return ApplicationContext.HangarClient.Request("duels/set-team-ready", new SetDuelTeamReadyRequest { DuelId = duelId }, onSuccess, onError, false);
		}

		public Holder Leave(string duelId, Action onSuccess, ErrorCallback onError)
		{
			return ApplicationContext.HangarClient.Request("duels/leave", new LeaveDuelRequest { DuelId = duelId }, onSuccess, onError, false);
		}
	}
}
