using System;
using System.Collections.Generic;
using BattleMechs.Client;
using BattleMechs.Client.Api.V1.Squads2;
using Game.Core;

/// <summary>
/// One squad as the squad managers and screens use it (SquadV2 implements it).
/// </summary>
public interface ISquad
{
	string SquadID { get; }

	Squad Squad { get; }

	/// <summary>
	/// Null until the players' profiles have been resolved.
	/// </summary>
	List<SquadSlot> SquadSlots { get; }

	int SquadCount { get; }

	int SquadActivePlayersCount { get; }

	int SquadPotentialPlayersCount { get; }

	bool IsSomebodyInBattle { get; }

	bool IsPLayerInBattle(string playerId);

	void Unsubscribe();

	void Initialize();

	Holder Leave(Action onLeaveSuccess, Action onLeaveFailed);

	bool InSquad(string playerId);

	bool IsLeader(string playerID);

	SquadSlot GetSlot(string playerID);

	Holder Refresh(Action onRefreshSuccess = null, ErrorCallback OnSquadGetFailed = null);

	Holder ChangeLeader(string newLeader, Action onChangeSuccess, ErrorCallback onChangeFailed);

	Holder StartMatching(Action onStartSuccess, ErrorCallback onStartFailed);

	Holder Kick(string playerID, Action onKickSuccess, ErrorCallback onKickFailed);

	Holder CancelInvite(string playerID, Action onCancelInviteSuccess, ErrorCallback onCancelInviteFailed);
}
