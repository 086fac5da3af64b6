using System;
using BattleMechs.Client;
using BattleMechs.Client.Api.V1.Duels;
using BattleMechs.Client.Api.V1.Matchmaking2;
using Game.Core;
using Game.Mail;
using Game.Mail.DuelMailMessages;
using Scripts.Utils;

/// <summary>
/// The player's duel (PlayerContext.DuelManager): none until the player makes one. Each change
/// asked of the server is followed by the duel's state anew; the player's role changing is told
/// (DuelMyRoleChangedMessage), as is a new duel or none (DuelInstanceChangedMessage).
/// </summary>
public class DuelManager : Service
{
	private DuelResources _api;

	public DuelInfo Duel { get; private set; }

	/// <summary>
	/// The player is in a duel.
	/// </summary>
	public static bool HasValidDuel
	{
		get { return PlayerContext.DuelManager != null && PlayerContext.DuelManager.Duel != null && !string.IsNullOrEmpty(PlayerContext.DuelManager.Duel.Id); }
	}

	public override void Begin()
	{
		_api = new DuelResources();
	}

	public override void End()
	{
		SetDuel(null);
	}

	/// <summary>
	/// Makes a duel led by the player, who is its duel master.
	/// </summary>
	public Holder Create(Action onSuccess, ErrorCallback onFail)
	{
		return _api.Create(response =>
		{
			SetDuel(new DuelInfo(response.DuelId, response.State, Player.id));
			onSuccess.SafeInvoke();
		}, onFail);
	}

	/// <summary>
	/// Invites the player of that id to lead the other team; an unknown id is refused.
	/// </summary>
	public Holder InviteOpponent(string playerId, Action onSuccess, ErrorCallback onFail)
	{
		return _api.InviteOpponent(Duel.Id, playerId, () => Refresh(onSuccess), onFail);
	}

	/// <summary>
	/// Invites the player of that id into the player's team.
	/// </summary>
	public Holder InviteMate(string playerId, Action onSuccess, ErrorCallback onFail)
	{
		return _api.InviteMate(Duel.Id, playerId, () => Refresh(onSuccess), onFail);
	}

	/// <summary>
	/// The duel's map and game mode (the duel master's choice).
	/// </summary>
	public Holder SetLocation(string location, GameMode? gameMode, Action onSuccess, ErrorCallback onFail)
	{
		var preferences = new DuelPreferences { Location = location, GameMode = gameMode };
		return _api.SetPreferences(Duel.Id, preferences, () => Refresh(onSuccess), onFail);
	}

	/// <summary>
	/// Hands the lead of the player's team to another member of it.
	/// </summary>
	public Holder ChangeLeader(string playerId, Action onSuccess, ErrorCallback onFail)
	{
		return _api.ChangeTeamLeader(Duel.Id, playerId, () => Refresh(onSuccess), onFail);
	}

	/// <summary>
	/// Back into the duel after its battle, with its state anew.
	/// </summary>
	public Holder RejoinAfterBattle(Action onSuccess, ErrorCallback onFail)
	{
		return _api.RejoinAfterBattle(Duel.Id, () => Refresh(onSuccess, onFail), onFail);
	}

	/// <summary>
	/// The duel's state anew; a duel the server no longer has for the player is left here.
	/// </summary>
	/// <summary>
	/// A leader (duel master or team leader) with mates hands the lead on before he leaves.
	/// </summary>
	public bool NeedChangeLeaderBeforeLeaving
	{
		get { return HasValidDuel && Duel.MyRole != DuelInfo.Role.Member && Duel.MyTeam != null && Duel.MyTeam.Slots.Count > 1; }
	}

	/// <summary>
	/// A leader may set his team ready once the duel has its opponent and the team isn't yet.
	/// </summary>
	public bool CanSetReadyFlag
	{
		get { return HasValidDuel && Duel.MyRole != DuelInfo.Role.Member && Duel.MyTeam != null && !Duel.MyTeam.Ready && Duel.Team2.LeaderId != null; }
	}

	public Holder SetReadyFlag(Action onSuccess, ErrorCallback onFail)
	{
		return _api.SetReady(Duel.Id, () => Refresh(onSuccess), onFail);
	}

	/// <summary>
	/// Tells the server; once it has answered, the player is out of the duel (a failed leave too).
	/// </summary>
	public Holder LeaveDuel()
	{
		if (!HasValidDuel)
			return null;
		return _api.Leave(Duel.Id, () => SetDuel(null), (status, code, message) => SetDuel(null));
	}

	public Holder Refresh(Action onSuccess = null, ErrorCallback onFail = null)
	{
		string duelId = Duel.Id;
		return _api.Get(duelId, response =>
		{
			SetDuel(response.State != null ? new DuelInfo(duelId, response.State, Player.id) : null);
			onSuccess.SafeInvoke();
		}, onFail);
	}

	private void SetDuel(DuelInfo duel)
	{
		DuelInfo old = Duel;
		Duel = duel;
		if (old == null && duel == null)
			return;
		if (old == null || duel == null || old.Id != duel.Id)
			MailMessenger.AddMessageToInbox(new DuelInstanceChangedMessage());
		else if (old.MyRole != duel.MyRole)
			MailMessenger.AddMessageToInbox(new DuelMyRoleChangedMessage(duel.MyRole));
		MailMessenger.AddMessageToInbox(new DuelChangedLocalMessage());
	}
}
