using System;
using System.Collections.Generic;

/// <summary>
/// The squad being gathered in the menu (SquadController.SquadManager): its players, the invites
/// out, and starting or stopping it. The hangar's squads (SquadManagerAdapter over
/// ISquadManagerV2) and the server-based ones (SquadSetupController) implement it.
/// </summary>
public interface ISquadManager
{
	event Action onSquadPlayersListChanged;

	event Action onLeave;

	event Action onInvitedPlayersCountChanged;

	event Action OnLeaderLeftTheSquad;

	int InvitedPlayersCount { get; }

	Dictionary<string, SquadPlayer> SquadPlayers { get; }

	void Init();

	void StopSquadCreation();

	bool StartMatchmaking();

	void KickPlayer(string playerId);
}
