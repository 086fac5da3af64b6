/*
 * Declares the squad contract: create, join, invite, reject, leave and rejoin take success and
 * failure callbacks and return a Holder, and events report squad, leadership, kick and matchmaking
 * changes.
 */
using System;
using BattleMechs.Client;
using BattleMechs.Client.Api.V1.Squads2;
using Game.Core;
using Game.Team;

public interface ISquadManagerV2
{
	event Action OnSquadUpdated;

	event Action OnReceiveKick;

	event Action<bool> OnSquadIdChanged;

	event Action OnSquadLeaderEndMatching;

	event Action OnSquadLeaderStartMatching;

	event Action<bool> OnPlayerLeadershipStatusChanged;

	ISquad Squad { get; }

	bool HasActiveSquad { get; }

	string ReasonOfDisband { get; }

	Holder Create(Action onSuccess, ErrorCallback onCreateFailed);

	Holder Join(string squadId, Action onJoinSuccess, ErrorCallback onJoinFailed);

	Holder Invite(string playerID, Relation relation, Action onSuccess, ErrorCallback onInviteFailed);

	Holder RejectInvite(string squadID, Action onSuccess, ErrorCallback onCancelInviteFailed, InviteRejectionReason reason = null);

	/// <summary>
	/// Unlike the other operations, its failure callback is a plain Action that carries no error.
	/// </summary>
	Holder Leave(Action onSuccess, Action onCancelInviteFailed);

	Holder RejoinAfterBattle(Action onRejoinSuccess, ErrorCallback onRejoinFailed);

	void SetSquadMembershipState(ISquadMember squadMember, PhotonPlayer player);
}
