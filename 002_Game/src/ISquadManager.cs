using System;
using BattleMechs.Client;
using BattleMechs.Client.Api.V1.Squads2;
using Game.Core;
using Game.Team;

/// <summary>
/// The player's squad on the hangar server (PlayerContext.SquadManager): its events, the squad
/// itself and the requests that make, join, invite to, leave and rejoin it.
/// </summary>
public interface ISquadManager
{
	event Action OnSquadUpdated;

	event Action OnReceiveKick;

	event Action<bool> OnSquadIdChanged;

	event Action OnSquadLeaderEndMatching;

	event Action OnSquadLeaderStartMatching;

	event Action<bool> OnPlayerLeadershipStatusChanged;

	ISquad Squad { get; }

	string ReasonOfDisband { get; }

	Holder Create(Action onSuccess, ErrorCallback onCreateFailed);

	Holder Join(string squadId, Action onJoinSuccess, ErrorCallback onJoinFailed);

	Holder Invite(string playerID, Relation relation, Action onSuccess, ErrorCallback onInviteFailed);

	Holder RejectInvite(string squadID, Action onSuccess, ErrorCallback onCancelInviteFailed, InviteRejectionReason reason = null);

	Holder Leave(Action onSuccess, Action onFail);

	Holder RejoinAfterBattle(Action onRejoinSuccess, ErrorCallback onRejoinFailed);

	void SetSquadMembershipState(ISquadMember squadMember, PhotonPlayer player);
}
