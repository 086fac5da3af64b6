/*
 * Runs the duel lobby: map and mode labels, role-dependent controls, a teammate list and the ready
 * action. On show, it starts a DuelConnectionLostResolver whose cancel returns to the garage. If
 * no valid duel exists, it shows a duel-over popup and stops before subscribing to anything.
 * Otherwise four duel mail messages keep the labels, role controls and buttons in sync. Team
 * leaders and the duel master get the accordion player list, chat button and start button, while
 * members lose them. Leader hand-over, the ready request and the error popups all route server
 * errors through TryToHandleError.
 */
namespace GameUI
{
    using BattleMechs.Client;
    using BattleMechs.Client.Api.V1.Matchmaking2;
    using BattleMechs.Client.Api.V1.Stats2;
    using BattleMechs.Client.Message;
    using Game.Core;
    using Game.Localization;
    using Game.Mail;
    using Game.Mail.DuelMailMessages;
    using UnityEngine;
    using UnityEngine.UI;

    public class DuelScreenPart : BaseUIScreenPart,
                                    IMailSubscriber<DuelChangedLocalMessage>,
                                    IMailSubscriber<DuelMyRoleChangedMessage>,
                                    IMailSubscriber<DuelKickedMessage>,
                                    IMailSubscriber<DuelIdChangedMessage>
    {
        [Header("Accordion fields")]
        [SerializeField] private DynamicScrollableList _friendList;
        [SerializeField] private Text _emptyLabel;
        [SerializeField] private GameObject _retryPanel;
        [SerializeField] private Accordion _accordeon;
        [SerializeField] private GameObject _loadingState;
        [SerializeField] private PrecombatChatButtonScreenPart _chatButton;

        [Header("Top content")]
        [SerializeField] private Text _mapName;
        [SerializeField] private Text _modeName;
        [SerializeField] private Button _changeMap;
        [SerializeField] private Button _changeMapTouchZone;
        [SerializeField] private StartBattleButton _gotoBattleButton;

        [Header("Bottom content")]
        [SerializeField] private GameObject _changeLeader;

        /// <summary>
        /// Created lazily, either on the first accordion toggle or when this player becomes a
        /// leader.
        /// </summary>
        private PlayerList _playerList;
        /// <summary>
        /// Holds the pending SetReadyFlag request; either callback or OnHideActions releases it.
        /// </summary>
        private Holder _readyHolder;
        private Holder _refreshDuelHolder;
        private UniversalPopup _reconnectPopup;
        private ConnectionLostResolver _connectionLostResolver;

        private const string RandomMapLocKey = "duel/duelwindow_randommap";
        /// <summary>
        /// Example: a Location of "Desert" is lowered and formatted to the key "map/desert_name".
        /// </summary>
        private const string MapLocKeyPattern = "map/{0}_name";

        #region ScreenPartMethods
        protected override void OnShowActions()
        {
            base.OnShowActions();
            _connectionLostResolver = new DuelConnectionLostResolver();
            _connectionLostResolver.OnCancel += ShowGarage;
            _connectionLostResolver.Start();
            // Any loading splash left from the previous screen is hidden before the duel check.
            MenuContext.CoreGameUI.HideLoadingSplash();

            if (!DuelManager.HasValidDuel)
            {
                CreateDuelIsOver();
                return;
            }

            MailMessenger.Subscribe<DuelChangedLocalMessage>(this);
            MailMessenger.Subscribe<DuelMyRoleChangedMessage>(this);
            MailMessenger.Subscribe<DuelKickedMessage>(this);
            MailMessenger.Subscribe<DuelIdChangedMessage>(this);

            _accordeon.OnButtonToggled += OnAccordeonButtonToggled;

            UpdateMapName();
            UpdateModeName();
            if (DuelManager.HasValidDuel)
            {
                // The initial role is applied without a popup, so opening the screen shows no role
                // dialog.
                UpdateRole(PlayerContext.DuelManager.Duel.MyRole, false);
            }
        }

        protected override void OnHideActions()
        {
            if (_connectionLostResolver != null)
            {
                _connectionLostResolver.OnCancel -= ShowGarage;
                _connectionLostResolver.Stop();
            }

			MailMessenger.Unsubscribe<DuelChangedLocalMessage>(this);
			MailMessenger.Unsubscribe<DuelMyRoleChangedMessage>(this);
			MailMessenger.Unsubscribe<DuelKickedMessage>(this);
			MailMessenger.Unsubscribe<DuelIdChangedMessage>(this);
            if (_accordeon != null)
            {
                _accordeon.OnButtonToggled -= OnAccordeonButtonToggled;
            }
            Holder.SafeRelease(ref _readyHolder);
            Holder.SafeRelease(ref _refreshDuelHolder);

            base.OnHideActions();
        }

        #endregion

        #region Update

        /// <summary>
        /// TeamLeader and DuelMaster get the leader layout. A Member gets the member layout, with
        /// its popup only when the duel was made by an admin. Only the DuelMaster can change the
        /// map, through both the button and its touch zone.
        /// </summary>
        private void UpdateRole(DuelInfo.Role role, bool showChangeRolePopup)
        {
            if (!DuelManager.HasValidDuel)
            {
                return;
            }
            if (role == DuelInfo.Role.TeamLeader || role == DuelInfo.Role.DuelMaster)
            {
                OnBecomeTeamLeader(showChangeRolePopup);
            }
            else if (role == DuelInfo.Role.Member)
            {
                OnBecomeMember(showChangeRolePopup && PlayerContext.DuelManager.Duel.IsMadeByAdmin);
            }

            _changeMap.gameObject.SetActive(role == DuelInfo.Role.DuelMaster);
            _changeMapTouchZone.interactable = (role == DuelInfo.Role.DuelMaster);
        }

        private void UpdateMapName()
        {
            // With no valid duel, or an empty or absent location, the random-map label is shown.
            if (!DuelManager.HasValidDuel || string.IsNullOrEmpty(PlayerContext.DuelManager.Duel.State.DuelPreferences.Location))
            {
                _mapName.text = Localization.GetText(RandomMapLocKey, false);
                return;
            }
            string locationKeyName = PlayerContext.DuelManager.Duel.State.DuelPreferences.Location.ToLower();
            _mapName.text = Localization.GetText(string.Format(MapLocKeyPattern, locationKeyName));
        }

        private void UpdateModeName()
        {
            GameMode? mode = PlayerContext.DuelManager.Duel.State.DuelPreferences.GameMode;
            _modeName.text = Localization.GetText(ModeNamingUtils.GetModeLocalizationKey(mode), false);
        }

        private void OnAccordeonButtonToggled(PlayerList.FillingStrategy fillingStrategy)
        {
            if (_playerList == null)
            {
                _playerList = new PlayerList(_friendList, _emptyLabel, _retryPanel, _loadingState, PlayerList.ListType.Duel);
            }
            
            // Picking the strategy that is already active would change nothing, so the list is
            // refreshed explicitly instead.
            if (_playerList.Strategy == fillingStrategy)
            {
                OnRefreshButtonClick();
            }
            else
            {
                _playerList.Strategy = fillingStrategy; //trigger refresh
            }
        }

        #endregion

        #region ButtonCallbacks

        public void OnLeaveDuelButtonClick()
        {
            // A player who must hand over leadership first gets the change-leader popup, with
            // LeaveDuel passed as its follow-up action.
            if (PlayerContext.DuelManager.NeedChangeLeaderBeforeLeaving)
            {
                DuelChangeTeamLeaderPopup.Create(true, LeaveDuel, TryToHandleError);
                return;
            }
            LeaveDuel();
        }
        public void OnChangeMapButtonClick()
        {
            DuelChangePreferencesPopup.Create();
        }

        #endregion

        #region Handle messages

        public void MailReceived(DuelIdChangedMessage message)
        {
            if (DuelManager.HasValidDuel)
            {
                UpdateRole(PlayerContext.DuelManager.Duel.MyRole, false);
            }
        }

        /// <summary>
        /// A null duel means it has ended; otherwise labels and buttons are refreshed, but the role
        /// layout is left to the role-change message.
        /// </summary>
        public void MailReceived(DuelChangedLocalMessage message)
        {
            if (PlayerContext.DuelManager.Duel == null)
            {
                CreateDuelIsOver();
            }
            else
            {
                UpdateMapName();
                UpdateModeName();
                SetChangeLeaderButtonState();
                UpdateGoToBattleButton();
            }
        }

        public void MailReceived(DuelMyRoleChangedMessage message)
        {
            // A role change announced by the server shows the role popup.
            UpdateRole(message.NewRole, true);
        }
        
        public void MailReceived(DuelKickedMessage message)
        {
            // After the kicked popup is confirmed, the player is sent to the garage.
            DuelErrorPopup.CreateKicked(message, () =>
            { 
                MenuContext.CoreGameUI.UIRoot.ScreensManager.ShowScreen(ScreensManager.Screens.Garage);
            });
        }

        #endregion

        #region Teammates friend list

        public void OnRefreshButtonClick()
        {
            _playerList.Refresh();
        }

        #endregion

        public void OnGoToBattleClick()
        {
            // Members cannot start; for leaders and the master, success opens the MatchmakingDuel
            // screen and failure shows the error popup. Both paths release the holder and hide the
            // splash.
            if (PlayerContext.DuelManager.Duel != null &&
                PlayerContext.DuelManager.Duel.MyRole != DuelInfo.Role.Member)
            {
                MenuContext.CoreGameUI.ShowLoadingSplash(true);
                _readyHolder = PlayerContext.DuelManager.SetReadyFlag(() =>
                {
                    Holder.SafeRelease(ref _readyHolder);
                    MenuContext.CoreGameUI.HideLoadingSplash();
                    UIScreen.Show(ScreensManager.Screens.MatchmakingDuel);
                }, (status, error, code) =>
                {
                    Holder.SafeRelease(ref _readyHolder);
                    MenuContext.CoreGameUI.HideLoadingSplash();
                    TryToHandleError(error);
                });
            }
        }

        private void UpdateGoToBattleButton()
        {
            if (!DuelManager.HasValidDuel)
            {
                return;
            }

            // Same rule as UpdateRole: only the DuelMaster or a TeamLeader can take part in
            // starting; the second argument says whether the ready flag can be set right now.
            bool canticipateInBattle = (PlayerContext.DuelManager.Duel.MyRole == DuelInfo.Role.DuelMaster) ||
                                        PlayerContext.DuelManager.Duel.MyRole == DuelInfo.Role.TeamLeader;
            _gotoBattleButton.OnSateChanged(canticipateInBattle, PlayerContext.DuelManager.CanSetReadyFlag);
        }

        private void TryToHandleError(ResponseError error)
        {
            System.Action callback = null;

            // Only the all-members-not-ready error offers leaving the duel from the popup; other
            // errors show it with no callback.
            if (error == ResponseError.MATCH_MAKING_2_DUEL_ALL_MEMBERS_NOT_READY)
            {
                callback = LeaveDuel;
            }

            DuelErrorPopup.Create(error, callback);
        }

        public void OnChangeTeamLeaderClick()
        {
            DuelChangeTeamLeaderPopup.Create(false, null, TryToHandleError);
        }

        private void OnBecomeTeamLeader(bool needPopup = false)
        {
            _chatButton.gameObject.SetActive(true);
            _accordeon.gameObject.SetActive(true);
            _gotoBattleButton.OnSateChanged(true, PlayerContext.DuelManager.CanSetReadyFlag);
            SetChangeLeaderButtonState();
            // The starting strategy is Friends if the player has friends, otherwise ClanMembers if
            // the clan has anyone else, otherwise History. Its enum value is used as the accordion
            // button index, so both orders must match.
            if (_playerList == null || _playerList.Strategy == PlayerList.FillingStrategy.None)
            {
                _playerList = new PlayerList(_friendList, _emptyLabel, _retryPanel, _loadingState, PlayerList.ListType.Duel);
                PlayerList.FillingStrategy startStrategy = PlayerList.FillingStrategy.Friends;
                if (!MenuContext.FriendsManager.HasFriends())
                {
                    if (MenuContext.ClanController.HasMembersExceptMe())
                    {
                        startStrategy = PlayerList.FillingStrategy.ClanMembers;
                    }
                    else
                    {
                        startStrategy = PlayerList.FillingStrategy.History;
                    }
                }
                _accordeon.ForceToggleButton((int)startStrategy, true);
            }

            if (needPopup)
            {
                UniversalPopup.CreateSimple(Localization.GetText(YouAreLeaderTag, false));
            }
        }

        private void OnBecomeMember(bool needPopup = false)
        {
            _accordeon.gameObject.SetActive(false);
            _gotoBattleButton.OnSateChanged(false);
            SetChangeLeaderButtonState();
            // The chat is opened before its button is hidden, so a member keeps the chat without
            // the toggle.
            _chatButton.OpenChat();
            _chatButton.gameObject.SetActive(false);

            if (needPopup)
            {
                UniversalPopup.CreateSimple(Localization.GetText(YouAreNotLeaderTag, false));
            }
        }

        private void SetChangeLeaderButtonState()
        {
            _changeLeader.SetActive(PlayerContext.DuelManager.NeedChangeLeaderBeforeLeaving);
        }

        private void LeaveDuel()
        {
            // Leaves the duel first, then returns to the garage whatever the outcome.
            PlayerContext.DuelManager.LeaveDuel();
            ShowGarage();
        }

        private void CreateDuelIsOver()
        {
            DuelErrorPopup.CreateDuelIsOver(ShowGarage);
        }

        private void ShowGarage()
        {
            MenuContext.CoreGameUI.UIRoot.ScreensManager.ShowScreen(ScreensManager.Screens.Garage);
        }

        private const string YouAreNotLeaderTag = "duel/dialogs_youarenotleader";
        private const string YouAreLeaderTag = "duel/dialogs_newleader";
    }
}
