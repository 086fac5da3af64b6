using System;
using System.Collections.Generic;
using System.Linq;
using BattleMechs.Client;
using BattleMechs.Client.Api.V1;
using BattleMechs.Client.Api.V1.Squads2;
using BattleMechs.Client.Api.V1.Clans;
using Game.Core;
using Game.Mail;
using Game.Squad;
using Game.Team;

/// <summary>
/// Squad V2. Represents one squad
/// </summary>
public class SquadV2 : IMailSubscriber<SquadNotificationReceived>, ISquad
{
	private bool _inBattle = false;
	private SquadResourcesV2 _squadAPI = null;
	private bool _currentLeadershipStatus = false;
	private Squad _squadInstance = null;
	private ISquadEventsListener _squadEventsListener = null;
	private Holder _resolvingHolder = null;
	private string _squadId = null;

	#region Public API

	/// <summary>
	/// Initializes a new instance of the <see cref="SquadV2"/> class.
	/// </summary>
	/// <param name="id">Squad id</param>
	/// <param name="squad">Squad state</param>
	/// <param name="api">Api</param>
	/// <param name="squadEventsListener">Listener of squad events</param>
	public SquadV2(string id, Squad squad, SquadResourcesV2 api, ISquadEventsListener squadEventsListener)
	{
		// Subscribes before the fields are set, so every instance stays registered with the
		// messenger until Unsubscribe runs, either via Leave or when the manager replaces this
		// squad.
		MailMessenger.Subscribe<SquadNotificationReceived>(this);

		SquadID = id;
		_squadAPI = api;

		// Slot 0 holds the leader; this seeds the status that OnProfilesResolved compares against
		// to detect a leadership change. An empty slot list throws here.
		_currentLeadershipStatus = squad.Slots[0].PlayerId.Equals(Player.id);

		_squadInstance = squad;
		_squadEventsListener = squadEventsListener;
	}

	public string SquadID
	{
		get { return _squadId;}
		private set { _squadId = value; }
	}

	public Squad Squad
	{
		get
		{
			return _squadInstance;
		}
	}

	public List<SquadSlot> SquadSlots
	{
		get;
		private set;
	}

	/// <summary>
	/// Count of squad slots
	/// </summary>
	public int SquadCount
	{
		get
		{
			return _squadInstance.Slots.Count;
		}
	}
	public int SquadActivePlayersCount
	{
		get
		{
			// Exact type checks, so a subclass of OnlineMember or OfflineMember would not be
			// counted.
			return _squadInstance.Slots.FindAll(x => x.GetType() == typeof(Squad.OnlineMember) || x.GetType() == typeof(Squad.OfflineMember)).Count;
		}
	}

	public int SquadPotentialPlayersCount
	{
		get
		{
			// Pending invites count as potential players on top of online and offline members.
			return SquadActivePlayersCount + _squadInstance.Slots.FindAll(x => x.GetType() == typeof(Squad.PendingInvite)).Count;
		}
	}

    /// <summary>
    /// True if any squad member in battle, otherwise false
    /// </summary>
    public bool IsSomebodyInBattle
    {
        get
        {
            bool isInBattle = false;

            foreach (var slot in _squadInstance.Slots)
            {
                if (slot.GetType() == typeof(Squad.OnlineMember))
                {
                    // The flag is overwritten per member and the loop stops on the first true, so
                    // the result is true if any member is in game.
                    isInBattle = ((Squad.OnlineMember)slot).InGame;

                    if (isInBattle)
                    {
                        break;
                    }
                }

                if (slot.GetType() == typeof(Squad.OfflineMember))
                {
                    isInBattle = ((Squad.OfflineMember)slot).InGame;

                    if (isInBattle)
                    {
                        break;
                    }
                }
            }

            return isInBattle;
        }
    }

    /// <summary>
    /// True if player in battle, otherwise false
    /// </summary>
    public bool IsPLayerInBattle(string playerId)
    {
        foreach (var slot in _squadInstance.Slots)
        {
            // Slots with a null PlayerId throw here, unlike InSquad, which skips null slots.
            if (!slot.PlayerId.Equals(playerId))
                continue;

            if (slot.GetType() == typeof(Squad.OnlineMember))
            {
                return ((Squad.OnlineMember)slot).InGame;
            }

            if (slot.GetType() == typeof(Squad.OfflineMember))
            {
                return ((Squad.OfflineMember)slot).InGame;
            }
        }

        // An unknown player, or a slot that is neither kind of member, such as a pending invite,
        // counts as not in battle.
        return false;
    }

	///<summary>
	///Cancel subscription for SquadNotificationReceived message
	///</summary>
	public void Unsubscribe()
	{
		MailMessenger.Unsubscribe<SquadNotificationReceived>(this);
	}

	/// <summary>
	/// Initializer
	/// </summary>
	public void Initialize()
	{
		ResolverPlayers(_squadInstance.Slots);
	}

	/// <summary>
	/// Returns back to solo play
	/// </summary>
	/// <param name="onLeaveSuccess">Success callback</param>
	/// <param name="onLeaveFailed">Failed callback</param>
	public Holder Leave(Action onLeaveSuccess, Action onLeaveFailed)
	{
		// Unsubscribing first stops notifications for this squad from arriving while the leave is
		// in flight.
		Unsubscribe();
        // The task captures the id before it is cleared below.
        LeaveSquadTask leaveTsak =  new LeaveSquadTask(SquadID, _squadAPI, onLeaveSuccess, onLeaveFailed);
		// Clearing the id makes HasActiveSquad false at once, before the server confirms the
		// leave.
		SquadID = string.Empty;
		// Releases any pending profile lookup so OnProfilesResolved does not fire for a squad that
		// was left.
		Holder.SafeRelease(ref _resolvingHolder);
		return leaveTsak.Execute();
	}

	/// <summary>
	/// Search player by PlayerId, and return true if it is in squad
	/// </summary>
	/// <returns>true if player is in squad, false else</returns>
	public bool InSquad(string playerId)
	{
		for (int i = 0; i < _squadInstance.Slots.Count; i++)
		{
			if (_squadInstance.Slots[i] != null && _squadInstance.Slots[i].PlayerId.Equals(playerId))
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Returns true if player is leader. First player is leader in squad 
	/// </summary>
	/// <returns>true if it is, false else</returns>
	public bool IsLeader(string playerID)
	{
		// Slot 0 is the leader by convention; an empty slot list throws.
		return _squadInstance.Slots[0].PlayerId.Equals(playerID);
	}

	/// <summary>
	/// Returns slot of player
	/// </summary>
	/// <param name="playerID">Player id</param>
	/// <returns>Player slot</returns>
	public SquadSlot GetSlot(string playerID)
	{
		SquadSlot playerSlot = null;

		if (SquadSlots != null)
		{
			// The loop does not stop on a match, so when ids repeat the last matching slot wins.
			// The result is null until profiles have resolved.
			for (int i = 0; i < SquadSlots.Count; i++)
			{
				if (SquadSlots[i] != null && SquadSlots[i].PlayerProfile.Player.Id == playerID)
				{
					playerSlot = SquadSlots[i];
				}
			}
		}

		return playerSlot;
	}

	/// <summary>
	/// Updates current squad info. Send request to backend and get current squad state.
	/// </summary>
	public Holder Refresh(Action onRefreshSuccess, ErrorCallback OnSquadGetFailed)
	{
		Action<GetSquadResponse> OnSquadGetSuccess = (responce) =>
		{
			OnSquadGetSuccessHandler(responce);
			if (onRefreshSuccess != null)
				onRefreshSuccess();
		};

		return _squadAPI.Get(SquadID, OnSquadGetSuccess, OnSquadGetFailed);
	}

	/// <summary>
	/// Handles the response of squad request. 
	/// </summary>
	/// <param name="responce">Payload, contains squad instance</param>
	private void OnSquadGetSuccessHandler(GetSquadResponse responce)
	{
		if (responce == null)
		{
			return;
		}

		if (responce.State == null)
		{
			// A null state means the squad no longer exists for this player, so the manager drops
			// it locally.
			PlayerContext.SquadManager.Leave(null, null);
			return;
		}

		Squad oldSquadInfo = _squadInstance;
		_squadInstance = responce.State;

		ResolverPlayers(_squadInstance.Slots);

		// Fires only on a flip between having and not having a matching start time, not when the
		// elapsed time grows.
		bool matchingChanged = ((_squadInstance.MillisSinceMatchingStart.HasValue && !oldSquadInfo.MillisSinceMatchingStart.HasValue) ||
			(!_squadInstance.MillisSinceMatchingStart.HasValue && oldSquadInfo.MillisSinceMatchingStart.HasValue));

		if (matchingChanged)
		{
			if (_squadInstance.MillisSinceMatchingStart.HasValue)
			{
				OnMatchingLaunched();
			}
			else
			{
				OnMatchingFinished();
			}
		}

		// Only a transition from no game to a game opens the match; staying in game or leaving a
		// game raises nothing.
		bool inGameChanged =  (_squadInstance.InGame != null && oldSquadInfo.InGame == null);
		if (inGameChanged)
		{
			OnMatchOpen();
		}
	}


	private void OnMatchingLaunched()
	{
		_squadEventsListener.SquadLeaderStartMatching();
	}

	private void OnMatchingFinished()
	{
		_squadEventsListener.SquadLeaderEndMatching();
	}

	private void OnMatchOpen()
	{
		_squadEventsListener.MatchOpen();
	}

	/// <summary>
	/// Change leader 
	/// </summary>
    /// <param name="newLeader">New Leader</param>
	/// <param name="onChangeSuccess">Success callback</param>
	/// <param name="onChangeFailed">Failed callback</param>
    public Holder ChangeLeader(string newLeader, Action onChangeSuccess, ErrorCallback onChangeFailed)
    {
        return _squadAPI.ChangeLeader(SquadID, newLeader, onChangeSuccess, onChangeFailed);
    }


	/// <summary>
	/// Goto start search game
	/// </summary>
	/// <param name="onStartSuccess">Success callback</param>
	/// <param name="onStartFailed">Failed callback</param>
	public Holder StartMatching(Action onStartSuccess, ErrorCallback onStartFailed)
	{
		return _squadAPI.JoinMatchmaking(SquadID, onStartSuccess, onStartFailed);
	}

	/// <summary>
	/// Cancel matchmaking process
	/// </summary>
	/// <param name="onCancelSuccess">Success callback</param>
	/// <param name="onCancelFailed">Failed callback</param>
	public Holder LeaveMatchmaking(Action onCancelSuccess, ErrorCallback onCancelFailed)
	{
		return _squadAPI.LeaveMatchmaking(SquadID, onCancelSuccess, onCancelFailed);
	}

	/// <summary>
	/// Kick player from squad
	/// </summary>
	/// <param name="playerID">Target for kick</param>
	/// <param name="onKickSuccess">Success callback</param>
	/// <param name="onKickFailed">Failed callback</param>
	public Holder Kick(string playerID, Action onKickSuccess, ErrorCallback onKickFailed)
	{
		return _squadAPI.Kick(SquadID, playerID, onKickSuccess, onKickFailed);
	}

	/// <summary>
	/// Cancel invite
	/// </summary>
	/// <param name="playerID">Target </param>
	/// <param name="onCancelInviteSuccess">Success callback</param>
	/// <param name="onCancelInviteFailed">Failed callback</param>
	public Holder CancelInvite(string playerID, Action onCancelInviteSuccess, ErrorCallback onCancelInviteFailed)
	{
		return _squadAPI.CancelInvite(SquadID, playerID, onCancelInviteSuccess, onCancelInviteFailed);
	}
		
	#endregion

	public void MailReceived(SquadNotificationReceived message)
	{
		switch (message.NotificationType)
		{
		case NotificationType.SquadChanged:
			var squadChanged = message.GetNotification<SquadChanged>();
			if(squadChanged != null && squadChanged.SquadId == SquadID)
			{
				Refresh(null, null);
			}
			break;
		case NotificationType.SquadMemberKicked:
			var kicked = message.GetNotification<KickedFromSquad>();
			if(kicked != null && kicked.SquadId == SquadID)
			{
				_squadEventsListener.ReceiveKick();
			}
			break;
		default:
			// Notification types not handled here stay unread for other subscribers.
			return;
		}
		// Marks the message read even when it belonged to another squad id.
		MailMessenger.MarkMessageAsRead(message);
	}


	#region Privates

	/// <summary>
	/// Resolvers Player objects, by their ids
	/// </summary>
	/// <param name="squadSlots">Squad slots</param>
	private void ResolverPlayers(List<Squad.Slot> squadSlots)
	{
		List<string> squadPlayerId = squadSlots.Select(x => x.PlayerId).ToList();
		// The previous holder is released first, so an earlier lookup no longer calls
		// OnProfilesResolved.
		Holder.SafeRelease(ref _resolvingHolder);
		_resolvingHolder = ApplicationContext.PlayerProfileStorageService.GetPlayerProfiles(squadPlayerId, OnProfilesResolved);
	}

	/// <summary>
	/// Handles response of resolving players request
	/// </summary>
	/// <param name="profiles">List of players profiles</param>
	private void OnProfilesResolved(Holder holder, List<PlayerProfile> profiles)
    {
		Dictionary<string, PlayerProfile> profilesMap = new Dictionary<string, PlayerProfile>();
		for (int i = 0; i < profiles.Count; i++)
		{
			// Add throws if two profiles share an id.
			profilesMap.Add(profiles[i].Player.Id, profiles[i]);
		}

		SquadSlots = new List<SquadSlot>();
		for(int i=0; i<_squadInstance.Slots.Count; i++)
		{
			bool isLeader = i == 0; //First player is leader
			// Every slot's player id must have a resolved profile, or the indexer throws
			// KeyNotFoundException.
			SquadSlots.Add(new SquadSlot(_squadInstance.Slots[i], profilesMap[_squadInstance.Slots[i].PlayerId], isLeader));
		}

		_squadEventsListener.SquadChanged();

		// Compares against the cached status and flips it, so the listener hears only real
		// changes.
		if(_currentLeadershipStatus != IsLeader(Player.id))
		{
			_currentLeadershipStatus = !_currentLeadershipStatus;
			_squadEventsListener.PlayerLeadershipStatusChanged(_currentLeadershipStatus);
		}
	}

	#endregion
}
