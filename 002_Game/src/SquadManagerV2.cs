using System;
using BattleMechs.Client;
using BattleMechs.Client.Api.V1.Squads2;
using Game.Core;
using Game.Mail;
using Game.Match;
using Game.Network;
using GameUI;
using PlayerPrefs = UnityEngine.PlayerPrefs;
using Game.Team;
using ChatGame.Datastructures;
using Hashtable = ExitGames.Client.Photon.Hashtable;
using Localization = Game.Localization;

public class SquadManagerV2 : Controller, ISquadManagerV2, ISquadEventsListener
{
	private const string _playerKicked = "squad/dialogs_playerkicked";
	private const string _squadInBattle = "squad/dialogs_squadinbattle";
	private const string _reconnectConfirmation = "squad/rejoin_after_disconnect";
	private const string _reconnectConfirmationButton = "squad/rejoin_after_disconnect_button";

	/// <summary>
	/// Key name for SquadID value in PlayerPrefs
	/// </summary>
	private const string _lastSquadIdKey = "SquadId";

	/// <summary>
	/// Key name for SquadChange value in PlayerPrefs
	/// </summary>
	private const string _lastSquadTimeKey = "SquadChangeTime";

	/// <summary>
	/// Key name for GameID value in PlayerPrefs
	/// </summary>
	private const string _lastGameIdKey = "LastSquadGameId";

	private const long _maxTimeBackToSquad = 3000000/*50 min*/;

	public event Action OnSquadUpdated = () => { };
	public event Action OnReceiveKick = () => { };
	public event Action OnSquadLeaderEndMatching = () => { };
	public event Action OnSquadLeaderStartMatching = () => { };
	public event Action<bool> OnPlayerLeadershipStatusChanged = (a) => { };
	public event Action<bool> OnSquadIdChanged = (a) => { };

    private BattleMechs.Client.SquadResourcesV2 _squadAPI = null;

    private ISquad _squad = null;
	private string _reasonOfDisband = null;

	public SquadManagerV2() : base()
	{
	}

	public ISquad Squad
	{
		get
		{
			return _squad;
		}
		set
		{
			ISquad oldSquad = _squad;
			_squad = value;

            // Set photon properties
            ExitGames.Client.Photon.Hashtable playerCustomProe = new ExitGames.Client.Photon.Hashtable();
            playerCustomProe.Add("squadId", value != null?value.SquadID:null);
            PhotonNetwork.SetPlayerCustomProperties(playerCustomProe);

			MailMessenger.AddMessageToInbox(new SquadInstanceChangedMessage());

			if(HasActiveSquad && oldSquad != null)
			{
				bool isLeaderChanged = !_squad.IsLeader(Player.id).Equals(oldSquad.IsLeader(Player.id));

				if (!_squad.SquadID.Equals(oldSquad.SquadID))
				{
					OnSquadIdChanged(isLeaderChanged);
				}

				if(isLeaderChanged)
				{
					OnPlayerLeadershipStatusChanged(_squad.IsLeader(Player.id));
				}
			}
			

            if (_squad != null)
            {
				_squad.Initialize();
				PlayerPrefs.SetString(_lastSquadIdKey, _squad.SquadID);
			}
            else
            {
				DeletePlayerPrefs();
			}

			if(oldSquad != null)
			{
				oldSquad.Unsubscribe();
			}
		}
	}

	public bool HasActiveSquad
	{
		get
		{
			return Squad != null && !string.IsNullOrEmpty(Squad.SquadID);
		}
	}

	public string ReasonOfDisband
	{
		get { return _reasonOfDisband; }
		private set { _reasonOfDisband = value; }
	}

	public override void Begin()
	{
		_squadAPI = new BattleMechs.Client.SquadResourcesV2();

		if(Player.isLoaded)
		{
			TryGetSquadAfterDisconnect();
		}
		else
		{
			Player.playerLoadedEvent += TryGetSquadAfterDisconnect;
			Player.playerReloadingEvent += OnPlayerReloading;
		}
	}

	public override void End()
	{
	}

    public Holder Create(Action onSuccess, ErrorCallback onCreateFailed)
    { 
		Action<CreateSquadResponse> createCallback = (createResponce) =>
		{
			JoinSquadSuccess(createResponce.State, createResponce.SquadId);
			if (onSuccess != null)
				onSuccess();
		};

		Player.garage.UpdateAvailableMechs();
		Player.UpdatePlayerMatchmakingLevel();
		return _squadAPI.Create(MatchMakingController.Instance.GetPlayerLevel(), createCallback, onCreateFailed);
    }

	public Holder Join(string squadId, Action onJoinSuccess, ErrorCallback onJoinFailed)
    {
		Action<JoinSquadResponse> joinCallback = (joinResponce) =>
		{
			JoinSquadSuccess(joinResponce.State, squadId);
			if (onJoinSuccess != null)
				onJoinSuccess();
		};

		Player.garage.UpdateAvailableMechs();
		Player.UpdatePlayerMatchmakingLevel();
		return _squadAPI.AcceptInvite(squadId, MatchMakingController.Instance.GetPlayerLevel(), joinCallback, onJoinFailed);
	}

	public Holder Invite(string playerID, Relation relation, Action onSuccess, ErrorCallback onInviteFailed)
    {
		if (onSuccess == null)
		{
			onSuccess = () => {};
		}

		onSuccess += () =>
		{
			Squad.Refresh(null, null);
		};

		return  _squadAPI.Invite(playerID, _squad.SquadID, relation, onSuccess, onInviteFailed);
	}

	public Holder RejectInvite(string squadID, Action onSuccess, ErrorCallback onCancelInviteFailed, InviteRejectionReason reason)
	{
		return  _squadAPI.RejectInvite(squadID, onSuccess, onCancelInviteFailed, reason);
	}

	public Holder Leave(Action onSuccess, Action onFail)
	{
        ExitGames.Client.Photon.Hashtable playerCustomProe = new ExitGames.Client.Photon.Hashtable();
        playerCustomProe.Add("squadId", null);
        PhotonNetwork.SetPlayerCustomProperties(playerCustomProe);

		Action localOnSuccess = () => 
		{
			if (onSuccess != null)
				onSuccess();
		};

		Holder result = HasActiveSquad ?  Squad.Leave(localOnSuccess, onFail) : null;
		Squad = null; 
		return result;
	}

	public Holder RejoinAfterBattle(Action onRejoinSuccess, ErrorCallback onRejoinFailed)
	{	
		if(!HasActiveSquad)
		{
			return null;
		}
		if(onRejoinSuccess != null)
		{
			onRejoinSuccess += DeleteLastGameId;
		}
		else
		{
			onRejoinSuccess = DeleteLastGameId;
		}
		if(Squad.Squad.InGame != null || Squad.IsPLayerInBattle(Player.id))
		{
			Player.garage.UpdateAvailableMechs();
			Player.UpdatePlayerMatchmakingLevel();
			return _squadAPI.RejoinAfterBattle(Squad.SquadID, LastGameId, MatchMakingController.Instance.GetPlayerLevel(), onRejoinSuccess, onRejoinFailed);
		}
		else
		{
			onRejoinSuccess();
			return null;
		}
	}

	private string GetPlayerSquadId(PhotonPlayer player)
	{
		if (player.customProperties.ContainsKey("squadId"))
		{
			return player.customProperties["squadId"] as string;
		}

		return string.Empty;
	}

	public void SetSquadMembershipState(ISquadMember squadMember, PhotonPlayer player)
	{
		string playerSquadId = GetPlayerSquadId(player);
		squadMember.IsInMySquad = HasActiveSquad && Squad.SquadID.Equals(playerSquadId);
		squadMember.SquadId = playerSquadId;
	}

	public void SquadChanged()
	{
		OnSquadUpdated();
		PlayerPrefs.SetString(_lastSquadTimeKey, ServerTimeUtils.currentServerTime.ToString());
	}

	public void ReceiveKick()
	{
		ReasonOfDisband = _playerKicked;
		OnReceiveKick();
	}

	public void SquadLeaderEndMatching()
	{
		OnSquadLeaderEndMatching();
	}

	public void SquadLeaderStartMatching()
	{
		OnSquadLeaderStartMatching();
		GotoMatchmakingScreen();
	}

	public void MatchOpen()
	{
		TryGoToMatch();
	}

	public void PlayerLeadershipStatusChanged(bool status)
	{
		OnPlayerLeadershipStatusChanged(status);
	}

	private void JoinSquadSuccess(Squad squadInstance, string squadID)
	{
		Squad = new SquadV2(squadID, squadInstance, _squadAPI, this);
	}

	private void TryGoToMatch()
	{
		if (!PlayerContext.SquadManagerV2.HasActiveSquad 
			|| PlayerContext.SquadManagerV2.Squad.Squad.InGame == null)
		{
			return;
		}

		var gameRoomInfo = PlayerContext.SquadManagerV2.Squad.Squad.InGame;
		if(gameRoomInfo != null)
		{
			var photonHash = new Hashtable();
			photonHash["level"] = MatchMakingController.Instance.GetPlayerLevel();
			photonHash["userId"] = Player.id;
			photonHash["playerId"] = Player.id;
			photonHash[ActorProperties.PlayerName] = Player.name;
			PhotonNetwork.player.SetCustomProperties(photonHash);
		}
        else
			return;
		
		string matchId = gameRoomInfo.GameId;
		string locationName = gameRoomInfo.Location;
		int teamIndex = gameRoomInfo.TeamIndex;
		string address = gameRoomInfo.UdpAddress;

		LastGameId = matchId;
		PlayerPrefs.Save();

#if APPMETR_ENABLED
		int SinceMatchingSeconds = !Squad.Squad.MillisSinceMatchingStart.HasValue? 0: (int)Squad.Squad.MillisSinceMatchingStart.Value / 1000;
		AnalyticsUtils.GoToMatch(locationName, matchId, teamIndex, address, SinceMatchingSeconds, "SquadManagerV2");
#endif

		ApplicationContext.LevelController.LoadSceneWithBgFreeze(locationName, -1, OnMatchSceneLoaded, "SquadManagerV2");
	}

	private void OnMatchSceneLoaded()
	{	
		var gameRoomInfo = PlayerContext.SquadManagerV2.Squad.Squad.InGame;

#if APPMETR_ENABLED
		AnalyticsUtils.OnMatchSceneLoaded(gameRoomInfo.Location, gameRoomInfo.GameId, gameRoomInfo.TeamIndex, gameRoomInfo.UdpAddress);
#endif

		var match = MatchMakingController.Instance.CreateMatch();

		match.matchId = gameRoomInfo.GameId;
        match.locationName = gameRoomInfo.Location;
        match.serverAddress = gameRoomInfo.UdpAddress;

		if (gameRoomInfo.TeamIndex >= 0)
		{
			var teamMatch = match as ITeamMatch;
			if (teamMatch != null)
				teamMatch.team = TeamManager.GetTeamWithIndex(gameRoomInfo.TeamIndex);
		}
    }

	private void TryGetSquadAfterDisconnect()
	{
		Player.playerLoadedEvent -= TryGetSquadAfterDisconnect;
		if (PlayerPrefs.HasKey(_lastSquadIdKey) && PlayerPrefs.HasKey(_lastSquadTimeKey))
		{
			var squadlastChange = Convert.ToInt64(PlayerPrefs.GetString(_lastSquadTimeKey));
			long time = ServerTimeUtils.currentServerTime - squadlastChange;
			if (time <= _maxTimeBackToSquad)
			{
				UniversalPopupParameters parameters = new UniversalPopupParameters()
				{
					CaptionText = string.Empty,
					MainText = Localization.Localization.GetText(_reconnectConfirmation, false),
					HideButton = true,
					DialogType = UniversalPopupParameters.PopupType.DialogWithUnclickableBg,
					Buttons = new ButtonForPopupParameters[]
							{
						        new ButtonForPopupParameters()
						        {
							        Text = Localization.Localization.GetText("Cancel"),
							        PropagateBehaviorOnHideClick = true,
									OnClick = LeaveFromRemoteLastSquad
						        },
						        new ButtonForPopupParameters()
						        {
									Text = Localization.Localization.GetText(_reconnectConfirmationButton),
							        Decision = ButtonDecisionColor.Good,
							        OnClick = SendRequestGetSquadAfterDisconnect
						        },
						    },
				};
				UniversalPopup.Create(parameters, null);
				return;
			}
		}
		DeletePlayerPrefs();
	}

	private void GotoMatchmakingScreen()
	{
		if (!MenuContext.CoreGameUI.UIRoot.ScreensManager.InTransition)
		{
			SwitchScreenAccordingToState(_squad.Squad);
		}
		else
		{
			MenuContext.CoreGameUI.UIRoot.ScreensManager.OnScreenShown += OnScreenTransitionEnded;
		}
	}

	private void SendRequestGetSquadAfterDisconnect()
	{
		MenuContext.CoreGameUI.ShowLoadingSplash(true);
		_squadAPI.Get(PlayerPrefs.GetString(_lastSquadIdKey),SuccessGettingSquadAfterDisconnect, FailedGettingSquadAfterDisconnect);
	}

	private void SuccessGettingSquadAfterDisconnect(GetSquadResponse response)
	{
		MenuContext.CoreGameUI?.HideLoadingSplash();

		if(response.State == null)
		{
			DeletePlayerPrefs();
			ErrorPopup.Create(Localization.Localization.GetText(_playerKicked, false), null, string.Empty);
			return;
		}
		if(response.State.InGame != null)
		{
			DeletePlayerPrefs();
			ErrorPopup.Create(Localization.Localization.GetText(_squadInBattle, false), null, string.Empty);
			return;
		}

		string id = PlayerPrefs.GetString(_lastSquadIdKey);
		JoinSquadSuccess(response.State, id);
		if(LastGameId != null)
		{
			RejoinAfterBattle(null, null);
		}
		if (!MenuContext.CoreGameUI.UIRoot.ScreensManager.InTransition)
		{
			SwitchScreenAccordingToState(response.State);
		}
		else
		{
			MenuContext.CoreGameUI.UIRoot.ScreensManager.OnScreenShown += OnScreenTransitionEnded;
		}
	}

	private void OnScreenTransitionEnded(UIScreen screen)
	{
		MenuContext.CoreGameUI.UIRoot.ScreensManager.OnScreenShown -= OnScreenTransitionEnded;
		SwitchScreenAccordingToState(Squad.Squad);
	}

	private void SwitchScreenAccordingToState(Squad squad)
	{
		if (squad.MillisSinceMatchingStart != null)
		{
			UIScreen.Show(ScreensManager.Screens.MatchmakingSquad, string.Empty);
		}
		else
		{
			UIScreen.Show(ScreensManager.Screens.SquadV2, string.Empty);
		}
	}

	private void FailedGettingSquadAfterDisconnect(int code, BattleMechs.Client.Message.ResponseError error, BattleMechs.Client.Message.ErrorMessage message)
	{
		DeletePlayerPrefs();
	}

	private void LeaveFromRemoteLastSquad()
	{
		if (PlayerPrefs.HasKey(_lastSquadIdKey))
		{
			_squadAPI.Leave(PlayerPrefs.GetString(_lastSquadIdKey), null, null); 
		}
		DeletePlayerPrefs();
	}

	private void DeletePlayerPrefs()
	{
		MenuContext.CoreGameUI?.HideLoadingSplash();

		if (PlayerPrefs.HasKey(_lastSquadIdKey))
		{
			DeleteLastGameId();
			PlayerPrefs.DeleteKey(_lastSquadIdKey);
			PlayerPrefs.DeleteKey(_lastSquadTimeKey);
		}
	}

	private void DeleteLastGameId()
	{
		PlayerPrefs.DeleteKey(_lastGameIdKey + PlayerPrefs.GetString(_lastSquadIdKey));
	}

	private void OnPlayerReloading()
	{
		Player.playerLoadedEvent += TryGetSquadAfterDisconnect;
	}

	private string LastGameId
	{
		get
		{
			return PlayerPrefs.HasKey(_lastGameIdKey + Squad.SquadID)? PlayerPrefs.GetString(_lastGameIdKey + Squad.SquadID): null;
		}

		set
		{
			PlayerPrefs.SetString(_lastGameIdKey + Squad.SquadID, value);
		}
	}
}
