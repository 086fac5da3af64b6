/*
 * Runs the pre-battle squad lobby screen: member slots, the leader-only invite list and chat,
 * kicking, leaving, leadership handover and starting matchmaking. On show it builds the slot views
 * and initialises when a squad is active. If a screen transition is running, it waits for the
 * Squad screen to appear. Otherwise it treats the player as kicked. Server requests are kept in
 * Holder fields, which Deinit releases on hide or destroy along with every event and mail
 * subscription. Squad updates redraw the slots, and leadership changes switch between leader and
 * member layouts. Request failures meet in TryToHandleError, which may leave the squad or offer a
 * reconnect.
 */
using UnityEngine;
using GameUI;
using Game.Core;
using Game.Mail;
using Game.Core.Multiplayer;
using Game.Localization;
using System.Collections.Generic;
using System;
using Game.Core.FriendSystem;

/// <summary>
/// Отвечает за пре-баттл межанизмы отряда
/// </summary>
public class SquadUI_V2 : BaseUIScreenPart, IMailSubscriber<SquadInstanceChangedMessage>, IMailSubscriber<HangarClientConnectionLost>
{
    /// <summary>
    /// These are localization keys that are passed to Localization.GetText, not display text.
    /// </summary>
    const string _kickDialogueTitle = "squad/dialogs_playerkick_title";
    const string _kickDialogueBody = "squad/dialogs_playerkick_text";
    const string _kickDialogueConfirmation = "squad/dialogs_playerkick_button2";
    const string _tryToReconnect = "squad/rejoin_after_disconnect";
    const string _tryToReconnectButton = "squad/rejoin_after_disconnect_button";
    const string _notEverybodyIsReadyTitle = "squad/dialogs_squadnotready_title";
    const string _notEverybodyIsReady = "squad/dialogs_squadnotready_text";
    const string _toBattleAnyways = "squad/dialogs_squadnotready_button2";

    /// <summary>
    /// Created lazily, either on the first leadership or on the first accordion toggle. Its
    /// Strategy of None counts as not yet set up.
    /// </summary>
    private PlayerList _playerList;
    private UniversalPopup _kickPopup;
    private UniversalPopup _youWereKickedPopup;
    /// <summary>
    /// Set once leaving has started, so that a later loss of the squad is not reported again as a
    /// kick.
    /// </summary>
    private bool _isLeaving;
    /// <summary>
    /// These hold requests that are still pending. Deinit releases each of them, and some are
    /// cleared by their own callbacks.
    /// </summary>
    private Holder _joinSquad;
    private Holder _startMatching;
    private Holder _kick;
    private Holder _refreshSquad;
    private Holder _cancelInvite;
    private Holder _invite;
    private UniversalPopup _reconnectPopup;

    #region Inspector variables
    //Инспекторные переменные
    [SerializeField] private GameObject[] _emptyPlacesForTeamInfoElements;
    [SerializeField] private GameObject _teamInfoElementPrefab;
    [SerializeField] private StartBattleButton _gotoBattleButton;
    [SerializeField] private GameObject _changeLeadershipButton;
    [SerializeField] private DynamicScrollableList _friendList;
    [SerializeField] private UnityEngine.UI.Text _emptyLabel;
    [SerializeField] private GameObject _retryPanel;
    [SerializeField] private RectTransform _historyListButton;
    [SerializeField] private UnityEngine.UI.Toggle _friendListButton;
    [SerializeField] private Accordion _accordeon;
    [SerializeField] private PrecombatChatButtonScreenPart _chatButton;
    [SerializeField] private GameObject _loadingState;
    #endregion

    /// <summary>
    /// Список бойцов отряда. С помощью этого списка происходит работа информацией об отряде
    /// </summary>
    private List<SquadInfoElement> _squadMembers = new List<SquadInfoElement>();

    protected override void OnShowActions()
    {
        base.OnShowActions();

        // With no active squad, one of the two branches below leads to HandleKick, which shows the
        // kicked notice and leaves. If a transition is under way, that is put off until the Squad
        // screen is actually shown.
        if (SquadManager.HasActiveSquad)
        {
            InstantiateTeamInfoPrefabs();
            Init();
        }
        else if (MenuContext.CoreGameUI.UIRoot.ScreensManager.InTransition)
        {
            MenuContext.CoreGameUI.UIRoot.ScreensManager.OnScreenShown += LeaveOnScreenChanged;
        }
        else
        {
            HandleKick();
        }
    }

    protected override void OnDestroy()
    {
        Deinit();

        base.OnDestroy();
    }

    protected override void OnHideActions()
    {
        // Hiding tears down the same state as destroying, so a hidden lobby holds no requests or
        // subscriptions.
        Deinit();

        base.OnHideActions();
    }

    public void OnLeaveSquadButtonClick()
    {
        // A leader with other active members first gets the handover dialog, which leaves only
        // after leadership has passed on.
        if (IsSquadLeader && PlayerContext.SquadManager.Squad.SquadActivePlayersCount > 1)
        {
            ShowChangeLeadershipDialog(true);
        }
        else
        {
            LeaveSquad();
        }
    }

    public void OnChangeLeadershipButtonClick()
    {
        ShowChangeLeadershipDialog();
    }

    public void StartMatchmaking()
    {
        // A start request that is already pending blocks any new one. The field is cleared on
        // success in GotoMatchmakingScreen and on failure in the error callback.
        if(_startMatching != null)
        {
            return;
        }

        var action = new Action(() =>
        {
            _startMatching = PlayerContext.SquadManager.Squad.StartMatching(GotoMatchmakingScreen, (status, code, response) =>
            {
                _startMatching = null;
                TryToHandleError(status, code, response);
            });
        });

        // If anyone is still in battle, the start is held behind a confirmation and only runs on
        // confirm. Otherwise it runs at once.
        if (PlayerContext.SquadManager.Squad.IsSomebodyInBattle)
        {
            UniversalPopup.CreateConfirmation(Localization.GetText(_notEverybodyIsReadyTitle),
                Localization.GetText(_notEverybodyIsReady), action, null, Localization.GetText(_toBattleAnyways),
                Localization.GetText("Cancel"));
        }
        else
        {
              action.Invoke();
        }
    }

    public void OnRefreshButtonClick()
    {
        _playerList.Refresh();
    }

    private void Init()
    {
        if (!SquadManager.HasActiveSquad)
        {
            // Creating a squad ends in OnJoinedSquad on success, or OnFailedJoinSquad on failure.
            _joinSquad = PlayerContext.SquadManager.Create(OnJoinedSquad, OnFailedJoinSquad);
        }
        else
        {
            // With a squad already in place, the layout is set up at once. A refresh then pulls
            // the current state, and only its failure is handled here.
            OnJoinedSquad();

            _refreshSquad = PlayerContext.SquadManager.Squad.Refresh(null, OnFailedJoinSquad);
        }
    }

    private void OnJoinedSquad()
    {
        MenuContext.CoreGameUI.HideLoadingSplash();

        // Subscribing happens on every join. Deinit's Unsubscribe undoes it.
        Subscribe();

        if (SquadManager.HasActiveSquad && PlayerContext.SquadManager.Squad.IsLeader(Player.id))
        {
            OnBecomeLeader(true);
        }
        else
        {
            OnBecomeMember();
        }
    }
    
    private void Subscribe()
    {
        PlayerContext.SquadManager.OnSquadUpdated += onSquadUpdated;
        PlayerContext.SquadManager.OnReceiveKick += OnReceiveKick;
        PlayerContext.SquadManager.OnPlayerLeadershipStatusChanged += OnPlayerLeadershipStatusChanged;
        PlayerContext.SquadManager.OnSquadIdChanged += OnSquadIdChanged;

        _accordeon.OnButtonToggled += OnAccordeonButtonToggled;

        MailMessenger.Subscribe<SquadInstanceChangedMessage>(this);
        MailMessenger.Subscribe<HangarClientConnectionLost>(this);
    }

    /// <summary>
    /// The pending requests are released first, then the player-list holders, then every event
    /// subscription.
    /// </summary>
    private void Deinit()
    {
        Holder.SafeRelease(ref _joinSquad);
        Holder.SafeRelease(ref _kick);
        Holder.SafeRelease(ref _startMatching);
        Holder.SafeRelease(ref _refreshSquad);
        Holder.SafeRelease(ref _cancelInvite);
        Holder.SafeRelease(ref _invite);

        if (_playerList != null)
        {
            _playerList.ReleaseHolders();
        }

        Unsubscribe();

        // The menu's UI may already be gone when this runs from OnDestroy.
        if (MenuContext.CoreGameUI != null && MenuContext.CoreGameUI.UIRoot != null)
        {
            MenuContext.CoreGameUI.UIRoot.ScreensManager.OnScreenShown -= LeaveOnScreenChanged;
        }
    }

    private void Unsubscribe()
    {
        _accordeon.OnButtonToggled -= OnAccordeonButtonToggled;

        // The squad manager may be gone during teardown. In that case its events are skipped.
        if (PlayerContext.SquadManager != null)
        {
            PlayerContext.SquadManager.OnSquadUpdated -= onSquadUpdated;
            PlayerContext.SquadManager.OnReceiveKick -= OnReceiveKick;
            PlayerContext.SquadManager.OnPlayerLeadershipStatusChanged -= OnPlayerLeadershipStatusChanged;
            PlayerContext.SquadManager.OnSquadIdChanged -= OnSquadIdChanged;
        }

        MailMessenger.Unsubscribe<SquadInstanceChangedMessage>(this);
        MailMessenger.Unsubscribe<HangarClientConnectionLost>(this);
    }

    private void OnSquadIdChanged(bool leadershipChanged)
    {
        // A squad id change that does not come with a leadership change drops this view into the
        // member layout.
        if (!leadershipChanged)
        {
            OnBecomeMember();
        }
    }

    /// <summary>
    /// Создает ячейки игроков, находившихся в отряде до захода данного пользователя в лобби
    /// </summary>
    private void InstantiateTeamInfoPrefabs()
    {
        // Slot views left from an earlier show are destroyed before the rebuild, so they do not
        // pile up across shows.
        foreach (SquadInfoElement element in _squadMembers)
        {
            if (element != null)
            {
                Destroy(element.gameObject);
            }
        }
        _squadMembers.Clear();

        // Each empty placeholder gets one element, so the number of slot views equals the number
        // of placeholders.
        foreach (GameObject go in _emptyPlacesForTeamInfoElements)
        {
            GameObject teamElement = Instantiate(_teamInfoElementPrefab) as GameObject;
            // Passing false for worldPositionStays keeps the prefab's local layout under its
            // placeholder.
            teamElement.transform.SetParent(go.transform, false);
            SquadInfoElement teamInfoElement = teamElement.GetComponent<SquadInfoElement>();
            _squadMembers.Add(teamInfoElement);
            teamInfoElement.SetEmpty();
        }
    }

    /// <summary>
    /// Нажатие на кнопку кика определённого игрока
    /// </summary>
    /// <param name="squadSlot">Слот игрока</param>
    public void KickPlayer(SquadSlot squadSlot)
    {
        // Member slots, online or offline, are kicked after a confirmation. Any other slot type is
        // treated as an invite and cancelled straight away, with a silent refresh on success.
        if (squadSlot.Type == SquadSlot.SlotType.OfflineMember || squadSlot.Type == SquadSlot.SlotType.OnlineMember)
        {
            var onOkClicked = new Action(() =>
            {
                _kick = PlayerContext.SquadManager.Squad.Kick(squadSlot.PlayerProfile.Player.Id, OnKickSuccessful, TryToHandleError);
            });

            _kickPopup = ConfirmationPopupWithPlayerInfo.Create(
                Localization.GetText(_kickDialogueBody),
                Localization.GetText(_kickDialogueTitle),
                squadSlot.PlayerProfile,
                onOkClicked,
                Localization.GetText(_kickDialogueConfirmation),
                CloseKickPopup,
                Localization.GetText("Cancel"));
        }
        else
        {
            _cancelInvite = PlayerContext.SquadManager.Squad.CancelInvite(squadSlot.PlayerProfile.Player.Id, SilentRefreshSquad, TryToHandleError);
        }
    }

    private void GotoMatchmakingScreen()
    {
        // Clearing the holder lets StartMatchmaking run again later.
        _startMatching = null;

        UIScreen.Show(ScreensManager.Screens.MatchmakingSquad, null);
    }

    private void OnKickSuccessful()
    {
        CloseKickPopup();
        SilentRefreshSquad();
    }

    private void CloseKickPopup()
    {
        if (_kickPopup != null)
        {
            _kickPopup.Close();
        }
    }

    /// <summary>
    /// Обновить информацию об отрядах, в случае его изменения удалить или создать новые ячейки
    /// </summary>
    private void onSquadUpdated()
    {
        MenuContext.CoreGameUI.HideLoadingSplash();

        // The update has arrived, so any refresh that is still pending is released.
        Holder.SafeRelease(ref _refreshSquad);

        // Losing the squad during an update sends the player back to the garage.
        if(!SquadManager.HasActiveSquad)
        {
            GotoPrevScreen();
            return;
        }
        
        var isLeader = IsSquadLeader;

        // The change-leadership button needs both leadership and at least one other active player.
        // A leader with 2 active players sees it; a leader alone does not.
        _changeLeadershipButton.gameObject.SetActive(isLeader && PlayerContext.SquadManager.Squad.SquadActivePlayersCount > 1);

        RefreshSlots();

        //Фикс Assertion failed Id 7654
        if (isLeader && _playerList != null && _playerList.Strategy != PlayerList.FillingStrategy.None)
        {
            _playerList.Refresh();
        }
    }

    /// <summary>
    /// Slot element i is filled when SquadCount is greater than i. With 4 elements and a SquadCount
    /// of 2, elements 0 and 1 show members and elements 2 and 3 are set empty.
    /// </summary>
    private void RefreshSlots()
    {
        var squadSlots = PlayerContext.SquadManager.Squad.SquadSlots;

        for (int i = 0; i < _squadMembers.Count; i++)
        {
            SquadInfoElement squadInfoElement = _squadMembers[i];

            if (PlayerContext.SquadManager.Squad.SquadCount > i)
            {
                squadInfoElement.Set(squadSlots[i], KickPlayer);
            }
            else
            {
                squadInfoElement.SetEmpty();
            }            
        }
    }

    private void OnReceiveKick()
    {
        // Marked as leaving before handling the kick, so the squad-changed mail that follows does
        // not trigger a second kick.
        _isLeaving = true;

        HandleKick();
    }

    private void OnPlayerLeadershipStatusChanged(bool status)
    {
        if(status)
        {
            OnBecomeLeader();
        }
        else
        {
            OnBecomeMember();
        }
    }

    private void OnBecomeLeader(bool noPopup = false)
    {
        _gotoBattleButton.OnMembershipStateChanged(true);
        _chatButton.gameObject.SetActive(true);
        _accordeon.gameObject.SetActive(true);

        // При первоначальном получении лидерства
        if (_playerList == null || _playerList.Strategy == PlayerList.FillingStrategy.None)
        {
            _playerList = new PlayerList(_friendList, _emptyLabel, _retryPanel, _loadingState);

            PlayerList.FillingStrategy toggle = PlayerList.FillingStrategy.Friends;
            if (!MenuContext.FriendsManager.HasFriends())
            {
                if (MenuContext.ClanController.HasMembersExceptMe())
                {
                    toggle = PlayerList.FillingStrategy.ClanMembers;
                }
                else
                {
                    toggle = PlayerList.FillingStrategy.History;
                }
            }

            _accordeon.ForceToggleButton((int) toggle, true);
        }

        // The first setup from OnJoinedSquad passes true, so no "you are leader" popup appears
        // when joining.
        if (!noPopup)
        {
            SquadNotificationPopup.Create(SquadNotificationPopup.SquadStateEvent.YouAreLeader, null, null);
        }
    }

    private void OnBecomeMember()
    {
        _gotoBattleButton.OnMembershipStateChanged(false);

        _accordeon.gameObject.SetActive(false);
        // Opens the chat before the chat button is hidden for members.
        _chatButton.OpenChat();
        _chatButton.gameObject.SetActive(false);
    }

    public void MailReceived(SquadInstanceChangedMessage message)
    {
        if (PlayerContext.SquadManager == null)
        {
            return;
        }

        // Without an active squad, the player is treated as kicked unless they are leaving on
        // purpose.
        if (!SquadManager.HasActiveSquad && !_isLeaving)
        {
            HandleKick();
        }
    }

    public void MailReceived(HangarClientConnectionLost message)
    {
        ShowConnectionLostPopup();
    }

    /// <summary>
    /// Closes the reconnect popup and returns to the garage first. The leave request is sent only
    /// if a squad still exists, and it ignores both result callbacks.
    /// </summary>
    private void LeaveSquad()
    {
        _isLeaving = true;
        CloseReconnectionPopup();

        GotoPrevScreen();

        if (SquadManager.HasActiveSquad)
        {
            PlayerContext.SquadManager.Leave(null, null);
        }
    }

    private void GotoPrevScreen()
    {
        MenuContext.CoreGameUI.UIRoot.ScreensManager.ShowScreen(ScreensManager.Screens.Garage, null);
    }

    private void ShowChangeLeadershipDialog(bool leaveAfterChange = false)
    {
        // When the handover is done as part of leaving, the squad is left afterwards. Otherwise
        // the squad is quietly refreshed.
        ChangeSquadLeadershipPopup.Create(leaveAfterChange, leaveAfterChange ? LeaveSquad : SilentRefreshSquad);
    }

    private void SilentRefreshSquad()
    {
        Holder.SafeRelease(ref _refreshSquad);
        _refreshSquad = PlayerContext.SquadManager.Squad.Refresh(null, TryToHandleError);
    }

    private void RefreshSquadInCaseOfDisconnect()
    {
        if (_reconnectPopup != null)
        {
            // Index 1 is the second button built in ShowConnectionLostPopup, the reconnect button.
            // It shows loading while the refresh runs.
            _reconnectPopup.ButtonsContainer.ButtonList[1].ShowLoading();
        }

        Holder.SafeRelease(ref _refreshSquad);
        // A successful refresh closes the reconnect popup. A failure goes through
        // TryToHandleError, which closes it too.
        _refreshSquad = PlayerContext.SquadManager.Squad.Refresh(CloseReconnectionPopup, TryToHandleError);
    }

    private void OnAccordeonButtonToggled(PlayerList.FillingStrategy fillingStrategy)
    {
        if (_playerList == null)
        {
            _playerList = new PlayerList(_friendList, _emptyLabel, _retryPanel, _loadingState);
        }

        // Choosing the strategy that is already active reloads the list instead of switching.
        if (_playerList.Strategy == fillingStrategy)
        {
            OnRefreshButtonClick();
        }
        else
        {
            _playerList.Strategy = fillingStrategy;
        }
    }

    private void OnFailedJoinSquad(int status, BattleMechs.Client.Message.ResponseError code, BattleMechs.Client.Message.ErrorMessage message)
    {
        MenuContext.CoreGameUI.HideLoadingSplash();
        TryToHandleError(status, code, message);
    }

    private void TryToHandleError(int status, BattleMechs.Client.Message.ResponseError code, BattleMechs.Client.Message.ErrorMessage message)
    {
        CloseReconnectionPopup();

        // By default the error dialog leaves the squad when closed.
        var action = new Action(LeaveSquad);

        switch (code)
        {
            // Уже лидер
            case BattleMechs.Client.Message.ResponseError.SQUAD_CANNOT_LEAVE_FROM_LEADER:
                {
                    // For this code the dialog is still shown, but closing it does nothing.
                    action = null;
                    break;
                }
                // Другие ошибки, которые просто выводятся в виде ошибки
            case BattleMechs.Client.Message.ResponseError.UNKNOWN:
                {
                    var onClose = action;
                    // For unknown errors, status 408 (HTTP request timeout) leads on to the
                    // reconnect popup. Any other status leaves the squad. These errors return
                    // early, so the squad error dialog is skipped.
                    if (status == 408)
                    {
                        onClose = ShowConnectionLostPopup;
                    }
                    ErrorPopup.Create(Localization.GetText("Loading error"), onClose, string.Empty);
                }
                return;
        }

        SquadNotificationPopup.CreateSquadError(status, code, message, action);
    }

    private void ShowConnectionLostPopup()
    {
        // Only one reconnect popup is shown at a time. CloseReconnectionPopup clears the field so
        // that a new one can appear.
        if (_reconnectPopup != null)
        {
            return;
        }

        _reconnectPopup = UniversalPopup.Create(new UniversalPopupParameters
        {
            CaptionText = string.Empty,
            MainText = Localization.GetText(_tryToReconnect),
            HideButton = false,
            HideAfterAnyButtonClick = false,
            DialogType = UniversalPopupParameters.PopupType.DialogWithUnclickableBg,
            Buttons = new[]
                {
                    new ButtonForPopupParameters
                    {
                        Text = Localization.GetText("Cancel"),
                        PropagateBehaviorOnHideClick = true,
                        OnClick = LeaveSquad,
                        Sound = UISounds.Cancel
                    },
                    new ButtonForPopupParameters
                    {
                        Text = Localization.GetText(_tryToReconnectButton),
                        Decision = ButtonDecisionColor.Good,
                        OnClick = RefreshSquadInCaseOfDisconnect,
                        Sound = UISounds.Click
                    }
                }
        }, null);
    }

    private void CloseReconnectionPopup()
    {
        if (_reconnectPopup != null)
        {
            _reconnectPopup.Close();
            _reconnectPopup = null;
        }
    }

    private void HandleKick()
    {
        // The kicked notice and the leave happen once per instance. The popup field is never
        // cleared, so later calls do nothing.
        if(_youWereKickedPopup == null)
        {
            _youWereKickedPopup = SquadNotificationPopup.Create(SquadNotificationPopup.SquadStateEvent.YouWereKicked, null, null);

            LeaveSquad();
        }
    }

    private void LeaveOnScreenChanged(UIScreen screen)
    {
        // Shown screens other than Squad are ignored. The handler unsubscribes itself on the first
        // Squad screen, so it runs only once.
        if (screen.ScreenType != ScreensManager.Screens.Squad)
        {
            return;
        }

        MenuContext.CoreGameUI.UIRoot.ScreensManager.OnScreenShown -= LeaveOnScreenChanged;
        HandleKick();
    }

    private bool IsSquadLeader
    {
        // Checks the manager and the squad before asking IsLeader, so it is false whenever either
        // one is missing.
        get { return PlayerContext.SquadManager != null && SquadManager.HasActiveSquad && PlayerContext.SquadManager.Squad.IsLeader(Player.id); }
    }
}
