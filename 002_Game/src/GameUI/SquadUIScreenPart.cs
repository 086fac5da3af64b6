/*
 * Drives the squad-forming panel: six slot views show the squad's players, and a PlayerList lists
 * candidates to invite. OnShowActions builds a new PlayerList, subscribes to squad manager,
 * network and matchmaker events, and sets blocking and labels by leader status. OnHideActions
 * removes those subscriptions, stops squad creation and closes popups. Matchmaking goes from
 * Matching, with a popup showing the timer and found-player count, to Connected, which closes the
 * popup, or to an error popup that leads back to the Garage screen through Exit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Game.Core;
using Game.Localization;
using Game.Network;
using UnityEngine.UI;
using MatchMakingController;

namespace GameUI
{
	public class SquadUIScreenPart : BaseUIScreenPart
	{
		/// <summary>
		/// Number of slot views. emptyPlacesForTeamInfoElements needs at least this many entries,
		/// or Awake indexes past its end.
		/// </summary>
		const int _teamCount = 6;

		public DynamicScrollableList friendList;
		public GameObject[] emptyPlacesForTeamInfoElements;

		[SerializeField]
		private Text _emptyLabel;
		[SerializeField]
		private Text _squadIsFullLabel;
		[SerializeField]
		private Text _notASquadLeaderLabel;
		[SerializeField]
		private Text _notLoggedInSocialLabel;
		[SerializeField]
		private TimerUpgrade _matchingTimer;
		[SerializeField]
		private Button _updateButton;
		[SerializeField]
		private RectTransform _clanMemberListButton;
		[SerializeField]
		private RectTransform _historyListButton;
		[SerializeField]
		private Toggle _friendListButton;
		[SerializeField]
		private Accordion _accordeon;

		[SerializeField]
		private GameObject teamInfoObject;
		[SerializeField]
		private Text _backButtonLabel;

		/// <summary>
		/// Allocated in Awake even without a prefab, so its entries can be null; every loop over it
		/// checks for null.
		/// </summary>
		private SquadInfoElement[] squadInfoElements;
		/// <summary>
		/// Written only while the matchmaker is Matching or Connected, and read by
		/// refreshMatchmakingPopup.
		/// </summary>
		private int _playersFoundCount;

		/// <summary>
		/// Localization keys for the back button label, chosen in OnShowActions and
		/// RefreshSquadPlayersPanels.
		/// </summary>
		private string _disbandSquadTag = "squad/button_disband";
		private string _leaveSquadTag = "squad/button_leave";
		private string _backTag = "toHangar";

		private PlayerList _playerList;
		private UniversalPopup _matchmakingPopup;
		private UniversalPopup _blockStartMatchPopup;

		/// <summary>
		/// A missing list counts as locked, so unblockFriendList still runs its label and button
		/// updates when _playerList is null.
		/// </summary>
		private bool _isFriendListLocked{get{ return _playerList == null ? true : _playerList.IsBlocked;}}

		#region Show-Hide

		/// <summary>
		/// The array is created before the prefab check, so later loops never meet a null array.
		/// </summary>
		protected override void Awake()
		{
			base.Awake();

			squadInfoElements = new SquadInfoElement[_teamCount];
			if (teamInfoObject == null)
				return;
			for (int i = 0; i < _teamCount; i++)
			{
				squadInfoElements[i] = Instantiate(teamInfoObject).GetComponent<SquadInfoElement>();
				squadInfoElements[i].transform.SetParent(emptyPlacesForTeamInfoElements[i].transform, false);

				// Attached here once. SubscribeToComponets removes the handler and then adds it
				// again, so the handler stays single on each show.
				squadInfoElements[i].onKickButtonClicked += OnKickButtonClicked;
			}
		}

		protected override void OnDestroy()
		{
			if (_playerList != null)
				_playerList.StopRefresh();

			base.OnDestroy();
		}
		
		protected override void OnShowActions()
		{
			base.OnShowActions();
			
			// A fresh list is made on every show, before any event handler that uses _playerList
			// is subscribed.
			_playerList = new PlayerList(friendList, _emptyLabel);

			SubscribeToComponets();
            Game.Core.MenuContext.SquadController.SquadManager.Init();

			// The friend list is cleared of any block first. Non-leaders are blocked again just
			// below, with the not-a-leader label.
			if (_isFriendListLocked)
				unblockFriendList();

			// Clan members can only be listed when settings exist and the player's level reaches
			// the minimum; for example, level 10 against a minimum of 12 hides the button.
			bool clansEnabled =  (ClanController.ClanSettings != null) ? (Player.level >= ClanController.ClanSettings.MinClanParticipantLevel) : false;
			_clanMemberListButton.gameObject.SetActive(clansEnabled);

			// This runs after SubscribeToComponets, so if forcing the toggle raises
			// OnButtonToggled, OnAccordeonButtonToggled sets the list strategy.
			_accordeon.ForceToggleButton(0, true);

			if (!Player.isSquadLeader)
			{
				blockFriendList(_notASquadLeaderLabel);
				_backButtonLabel.text = Game.Localization.Localization.GetText(_leaveSquadTag, true);
			}
			else
			{
				_backButtonLabel.text = Game.Localization.Localization.GetText(_backTag, true);
				// Only leaders load friends. OnFriendsLoaded refreshes the list only when it is
				// showing friends.
				Game.Core.MenuContext.FriendsManager.GetFriends(OnFriendsLoaded);
				Game.Core.MenuContext.FacebookUtils.AdditionalCheckLinking();
			}
			_notLoggedInSocialLabel.text = string.Format(Game.Localization.Localization.GetText("error/not_logged_in_to_social_network", false), Game.Core.MenuContext.GCManager.SocialNameUI());

		}

		/// <summary>
		/// Popups are closed and cleared so that callbacks from a later show do not act on old
		/// instances.
		/// </summary>
		protected override void OnHideActions()
		{
			UnsubscribeFromComponets();

			if (_blockStartMatchPopup != null)
			{
				_blockStartMatchPopup.Close();
				_blockStartMatchPopup = null;
			}
			if (_matchmakingPopup != null)
			{
				_matchmakingPopup.Close();
				_matchmakingPopup = null;
			}

			base.OnHideActions();
		}

		private void SubscribeToComponets()
		{
			Game.Core.MenuContext.SquadController.SquadManager.onSquadPlayersListChanged += OnSquadPlayersListChanged;
			Game.Core.MenuContext.SquadController.SquadManager.onLeave += OnLeave;
			Game.Core.MenuContext.SquadController.SquadManager.onInvitedPlayersCountChanged += OnInvitedPlayersCountChanged;
            Game.Core.MenuContext.SquadController.SquadManager.OnLeaderLeftTheSquad += OnBackButtonClick;
            NetworkManager.instance.OperationFinishedEvent += OnOperationFinished;

            Matchmaker.MatchmakerStateChangedEvent += OnMatchmakerStateChanged;
            Matchmaker.UnmatchedPlayerCountChangedEvent += OnMatchmakerPlayerCountChanged;

			_accordeon.OnButtonToggled += OnAccordeonButtonToggled;

			foreach (var item in squadInfoElements)
			{
				if (item != null)
				{
					item.onKickButtonClicked -= OnKickButtonClicked;
					item.onKickButtonClicked += OnKickButtonClicked;
				}
			}

		}

		private void UnsubscribeFromComponets()
		{
			// Kick handlers are removed here and added again in SubscribeToComponets on the next
			// show.
			foreach (var item in squadInfoElements)
			{
				if (item != null)
				item.onKickButtonClicked -= OnKickButtonClicked;
            }

            // The matchmaker, network and accordion handlers are removed only inside this guard,
            // and squad creation is stopped on every hide that passes it.
            if (MenuContext.SquadController != null && Game.Core.MenuContext.SquadController.SquadManager != null)
			{
				Game.Core.MenuContext.SquadController.SquadManager.onSquadPlayersListChanged -= OnSquadPlayersListChanged;
				Game.Core.MenuContext.SquadController.SquadManager.onLeave -= OnLeave;
				Game.Core.MenuContext.SquadController.SquadManager.onInvitedPlayersCountChanged -= OnInvitedPlayersCountChanged;
                Game.Core.MenuContext.SquadController.SquadManager.OnLeaderLeftTheSquad-= OnBackButtonClick;
                NetworkManager.instance.OperationFinishedEvent -= OnOperationFinished;

                Matchmaker.MatchmakerStateChangedEvent -= OnMatchmakerStateChanged;
                Matchmaker.UnmatchedPlayerCountChangedEvent -= OnMatchmakerPlayerCountChanged;

                Game.Core.MenuContext.SquadController.SquadManager.StopSquadCreation();

				_accordeon.OnButtonToggled -= OnAccordeonButtonToggled;
			}
		}
		#endregion

		#region Actions
		/// <summary>
		/// Timer ticks rewrite the popup text. The popup's close and cancel callbacks both go to
		/// hideMatchmakingPopup.
		/// </summary>
		private void OnMatchmakingStartMatching()
		{
			_matchingTimer.Show(1.0f, null, Localization.GetText("WAIT TIME: {0}"));
			_matchingTimer.OnTimerUpdated += refreshMatchmakingPopup;

			_matchmakingPopup = MatchmakingPopup.Create(hideMatchmakingPopup);
			_matchmakingPopup.Bind(null, null, null, hideMatchmakingPopup);
			refreshMatchmakingPopup();
		}

		private void refreshMatchmakingPopup()
		{
			if (_matchmakingPopup != null)
			{
				// With 3 players found, the popup reads the localized "PLAYERS FOUND: 3", then the
				// current timer text on a new line.
				_matchmakingPopup.InfoText = string.Format(Localization.GetText("PLAYERS FOUND: {0}"), _playersFoundCount) + "\n" + _matchingTimer.text;
			}
		}

		/// <summary>
		/// A connected match refreshes the candidate list and closes the popup.
		/// </summary>
		private void OnMatchmakingConnected()
		{
			_playerList.Refresh();
			if (_matchmakingPopup != null)
			{
				_matchmakingPopup.Close();
				_matchmakingPopup = null;
			}
        }

        /// <summary>
        /// Closes the popup, detaches the timer handler and stops squad creation. The no-connection
        /// error then returns to the Garage screen through OnBackButtonClick.
        /// </summary>
        private void OnMatchmakingDisconnected()
        {
            if (_matchmakingPopup != null)
            {
                _matchmakingPopup.Close();
                _matchmakingPopup = null;
            }

            if(_matchingTimer.OnTimerUpdated != null)
            _matchingTimer.OnTimerUpdated -= refreshMatchmakingPopup;

            if (MenuContext.SquadController != null && MenuContext.SquadController.SquadManager != null)
                MenuContext.SquadController.SquadManager.StopSquadCreation();

            ErrorPopup.CreateNoConnection(OnBackButtonClick);
        }

        private void OnLeave()
		{
			Exit();
		}

		/// <summary>
		/// The slots are rebuilt first, then list entries refresh their state against the new
		/// squad.
		/// </summary>
		private void OnSquadPlayersListChanged()
		{
			RefreshSquadPlayersPanels();
			_playerList.RefreshElementsState();
		}
		private void OnDynamicScrollBarLoadedData()
		{
			_playerList.RefreshElementsState();
		}

		/// <summary>
		/// Also used for the leader leaving the squad, a canceled matchmaker and the error popups.
		/// It detaches the timer handler before Exit.
		/// </summary>
		public void OnBackButtonClick()
		{
			if (_matchingTimer.OnTimerUpdated != null)
				_matchingTimer.OnTimerUpdated -= refreshMatchmakingPopup;
			Exit();
			
		}

        /// <summary>
        /// Popup callback that does not close the popup itself: it only detaches the timer handler
        /// and stops squad creation.
        /// </summary>
        private void hideMatchmakingPopup()
        {
			if (_matchingTimer.OnTimerUpdated != null)
				_matchingTimer.OnTimerUpdated -= refreshMatchmakingPopup;
            if (MenuContext.SquadController != null)
                MenuContext.SquadController.SquadManager.StopSquadCreation();
        }
		
		public void OnRefreshButtonClick()
		{
            _playerList.Refresh();
		}
		
		/// <summary>
		/// A false result from StartMatchmaking shows a notice. The notice is kept so that
		/// OnHideActions can close it.
		/// </summary>
		public void OnPlayButtonClicked()
		{
			if (!Game.Core.MenuContext.SquadController.SquadManager.StartMatchmaking())
			{
				_blockStartMatchPopup = UniversalPopup.CreateSimple(Localization.GetText("Only squad leader can start the match"), (System.Action)null, -1);
			}
		}

        private void OnKickButtonClicked(string playerId)
		{
			Game.Core.MenuContext.SquadController.SquadManager.KickPlayer(playerId);
		}
#endregion

		private void OnFriendsLoaded(Dictionary<string, SocialFriendInfo> friends)
		{
			if (_playerList.Strategy == PlayerList.FillingStrategy.Friends)
			{
				_playerList.Refresh();
			}
		}

		/// <summary>
		/// The list is created here if the accordion toggles before OnShowActions has made one.
		/// </summary>
		private void OnAccordeonButtonToggled(PlayerList.FillingStrategy fillingStrategy)
		{
			if(_playerList == null)
				_playerList = new PlayerList(friendList, _emptyLabel);

			_playerList.Strategy = fillingStrategy;
		}
		
		/// <summary>
		/// Slot i shows the i-th entry of SquadPlayers.Values, in that collection's enumeration
		/// order, and slots past the count are emptied. Kick buttons appear only for a local leader
		/// and never on the leader's own slot. Example: as leader with 3 players, slots 0 to 2 are
		/// filled, slots 3 to 5 are empty, and the label becomes the disband text.
		/// </summary>
		private void RefreshSquadPlayersPanels()
		{
			var squadPlayers = Game.Core.MenuContext.SquadController.SquadManager.SquadPlayers.Values.ToList();
			for (var i = 0; i < squadInfoElements.Length; i++)
			{
				var squadInfoElement = squadInfoElements[i];
				if (squadInfoElement == null)
					continue;

				if (i >= squadPlayers.Count)
					squadInfoElement.SetToEmptyState();
				else
				{
					var player = squadPlayers[i];
					if (player.State == SquadPlayerState.Invited)
					{
						squadInfoElement.SetToWaitingState(player.Name);
					}
					else
					{
						squadInfoElement.SetToReadyState(player.Name, Player.isSquadLeader && player.State != SquadPlayerState.Leader);
					}
					squadInfoElement.PlayerId = player.Id;
				}
			}

			// More than one squad member gives the disband or leave label; a lone player gets the
			// hangar label.
			string btnTag = string.Empty;
			if (Player.isSquadLeader)
			{
				btnTag = squadPlayers.Count > 1 ? _disbandSquadTag : _backTag;
			}
			else
			{
				btnTag = squadPlayers.Count > 1 ? _leaveSquadTag : _backTag;
			}
			_backButtonLabel.text = Game.Localization.Localization.GetText(btnTag, true);

		}

		/// <summary>
		/// Only leaders react. With 6 invited players the list is blocked with the squad-full
		/// label, and with 5 or fewer it is unblocked.
		/// </summary>
		private void OnInvitedPlayersCountChanged()
		{
			if (Player.isSquadLeader)
			{
				if (Game.Core.MenuContext.SquadController.SquadManager.InvitedPlayersCount > 5)
				{
					blockFriendList(_squadIsFullLabel);
				}
				else
				{
					unblockFriendList();
				}
			}

		}

		/// <summary>
		/// All three notice labels are hidden before the chosen one is shown, so only one is
		/// visible. Refresh is also disabled.
		/// </summary>
		void blockFriendList(Text labelShow)
		{
			if (_playerList != null)
			{
				_playerList.Block();
			}

			_accordeon.BlockButtons(false);

			_squadIsFullLabel.gameObject.SetActive(false);
			_notASquadLeaderLabel.gameObject.SetActive(false);
			_notLoggedInSocialLabel.gameObject.SetActive(false);

			labelShow.gameObject.SetActive(true);
			_updateButton.interactable =false;

		}

		/// <summary>
		/// Returns early when already unlocked, which leaves the labels and button untouched.
		/// </summary>
		void unblockFriendList()
		{
			if(!_isFriendListLocked)
				return;

			if (_playerList != null)
			{
				_playerList.Unblock();
			}

			_accordeon.BlockButtons(true);

			_squadIsFullLabel.gameObject.SetActive(false);
			_notASquadLeaderLabel.gameObject.SetActive(false);
			_notLoggedInSocialLabel.gameObject.SetActive(false);
			_updateButton.interactable =true;

		}

		/// <summary>
		/// Shared end of every exit path: closes the matchmaking popup, then opens the Garage
		/// screen.
		/// </summary>
		private void Exit()
		{
			if (_matchmakingPopup != null)
			{
				_matchmakingPopup.Close();
				_matchmakingPopup = null;
			}

			UIScreen.Show(ScreensManager.Screens.Garage, String.Empty);
		}

        #region Matchmaker methods

        /// <summary>
        /// Busy and Banned network results go to the same handlers as the matching matchmaker
        /// states.
        /// </summary>
        private void OnOperationFinished(NetworkManager.Result res)
        {
            if (res == NetworkManager.Result.Busy)
            {
                OnMatchmakingBusy();
            }

            if (res == NetworkManager.Result.Banned)
            {
                OnMatchmakingBanned();
            }
        }

        private void OnMatchmakerStateChanged(MatchmakerState newState, MatchmakerState oldState)
        {
            switch (newState)
            {
                case MatchmakerState.Canceled:
                    OnBackButtonClick();
                    break;

                case MatchmakerState.Disconnected:
                    OnMatchmakingDisconnected();
                    break;

                case MatchmakerState.Busy:
                    OnMatchmakingBusy();
                    break;

                case MatchmakerState.Banned:
                    OnMatchmakingBanned();
                    break;

                case MatchmakerState.Connected:
                    OnMatchmakingConnected();
                    break;

                case MatchmakerState.Matching:
                    OnMatchmakingStartMatching();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Counts reported in any other state are ignored, so the last stored value remains.
        /// </summary>
        private void OnMatchmakerPlayerCountChanged(int newPlayerCount, int oldPlayerCount)
        {
            var state = Matchmaker.State;
            if (state == MatchmakerState.Matching || state == MatchmakerState.Connected)
            {
                _playersFoundCount = newPlayerCount;
            }
        }

        /// <summary>
        /// Detaches the timer handler before the error popup; closing the popup leads back through
        /// OnBackButtonClick.
        /// </summary>
        private void OnMatchmakingBusy()
        {
			if (_matchingTimer.OnTimerUpdated != null)
				_matchingTimer.OnTimerUpdated -= refreshMatchmakingPopup;
            ErrorPopup.Create(Localization.GetText("Account is used on another device"), OnBackButtonClick);
        }

        private void OnMatchmakingBanned()
        {
			if (_matchingTimer.OnTimerUpdated != null)
				_matchingTimer.OnTimerUpdated -= refreshMatchmakingPopup;
            ErrorPopup.Create(Localization.GetText("BanPlayer"), OnBackButtonClick);
        }
        #endregion

    }

}
