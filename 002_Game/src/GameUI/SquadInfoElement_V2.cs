/*
 * Draws one slot of the squad window. Set stores the slot and fills in its name and level, then
 * picks a visual state from the slot type. Each state method first calls HideAll, so an element
 * reused for another slot keeps nothing from the last one. A kick click goes to the callback given
 * to Set. A panel click opens a profile popup, or, on an empty slot that the squad leader clicks,
 * the invite action. The kick button shows only when Player.id leads the current squad.
 */
using System;
using BattleMechs.Client.Api.V1.Clans;
using BattleMechs.Client.Api.V1.Squads2;
using Game.Core;
using Game.Localization;
using Game.Network;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI {
    public class SquadInfoElement_V2 : MonoBehaviour {

        private const string _noResponseTag = "squad/squadwindow_slot_noresponse";
        private const string _rejectedTag = "squad/squadwindow_slot_playerreject";
        private const string _emptySlotMember = "squad/squadwindow_slot_free";
        private const string _emptySlotLeader = "squad/squadwindow_slot_inviteplayer";
        private const string _incompatibleVersionTag = "squad/squadwindow_slot_playerwitholdversion";
        /// <summary>
        /// Starts as a no-op, so a kick click before Set does nothing.
        /// </summary>
        private System.Action<SquadSlot> _onKickButtonClicked = (a) => { };
        /// <summary>
        /// The slot now shown. It is null while the element is empty; OnKickButtonClick passes it
        /// on as it is, and OnPanelClick treats null as an empty slot.
        /// </summary>
        private SquadSlot _squadSlot;

        [SerializeField]
        private Text _nickNametext;

        [SerializeField]
        private Text _errorStatusText;

        [SerializeField]
        private Text _waitingStatusText;

        [SerializeField]
        private Text _emptyStateText;

        [SerializeField]
        private Text _level;

        [SerializeField]
        private GameObject _kickButton;

        [SerializeField]
        private Image _background;

        [SerializeField]
        private Image _emptyBackground;

        [SerializeField]
        private Image _mySlot;

        [SerializeField]
        private Image _leaderIcon;

        /// <summary>
        /// A null slot shows as empty. Otherwise name and level are read before the type switch,
        /// so the slot's profile must be non-null even when the default branch empties the slot.
        /// </summary>
        public void Set(SquadSlot squadSlot, System.Action<SquadSlot> onKickButtonClicked) {
            _onKickButtonClicked = onKickButtonClicked;
            _squadSlot = squadSlot;

            if (_squadSlot == null) {
                SetEmpty();
                return;
            }

            _nickNametext.text = _squadSlot.PlayerProfile.Player.Name;
            _level.text = _squadSlot.PlayerProfile.Player.Level.ToString();

            switch (_squadSlot.Type) {
                case SquadSlot.SlotType.PendingInvite:
                    SetToWaitingState();
                    break;

                case SquadSlot.SlotType.RejectedInvite:
                    // A null reason and any reason type other than
                    // IncompatibleVersionInviteRejectionReason both show the generic rejected
                    // text.
                    if (squadSlot.InviteRejectionReason == null) {
                        SetRedState(_rejectedTag);
                    } else if (squadSlot.InviteRejectionReason is IncompatibleVersionInviteRejectionReason) {
                        SetRedState(_incompatibleVersionTag);
                    } else {
                        SetRedState(_rejectedTag);
                    }
                    break;

                case SquadSlot.SlotType.ExpiredInvite:
                    SetRedState(_noResponseTag);
                    break;

                case SquadSlot.SlotType.OfflineMember:
                case SquadSlot.SlotType.OnlineMember:
                    SetToReadyState();

                    // Runs after SetToReadyState, which may have shown the kick button to a leader
                    // viewer. On the leader's own slot that button is hidden again and the leader
                    // icon is shown instead.
                    if (squadSlot.IsLeader) {
                        _kickButton.gameObject.SetActive(false);
                        _leaderIcon.gameObject.SetActive(true);
                    }
                    break;

                default:
                    SetEmpty();
                    break;
            }

            // SetEmpty in the default branch sets _squadSlot to null, and this check keeps the
            // own-slot marker off an emptied slot. It must run after the state setter because
            // HideAll hides _mySlot.
            if (_squadSlot != null && _squadSlot.PlayerProfile.Player.Id == Player.id) {
                _mySlot.gameObject.SetActive(true);
            }
        }

        public void OnKickButtonClick() {
            _onKickButtonClicked.Invoke(_squadSlot);
        }

        public void OnPanelClick() {
            // A slot with a profile opens the player popup with the source tag SquadScreen;
            // otherwise only the squad leader gets the invite action.
            if (_squadSlot != null && _squadSlot.PlayerProfile != null) {
                ClanPlayerBasePopup.Create(new ClanPlayerProfileWrapper(_squadSlot.PlayerProfile), "SquadScreen");
            }
            else {
                if (PlayerContext.SquadManagerV2.Squad.IsLeader(Player.id)) {
                    ShowInvitePanel();
                }
            }
        }

        public void SetEmpty() {
            HideAll();
            _squadSlot = null; // reset state

            _emptyBackground.gameObject.SetActive(true);
            _emptyStateText.gameObject.SetActive(true);

            // Stays false when there is no active squad, so the free-slot member text is shown.
            var isLeader = false;
            if (PlayerContext.SquadManagerV2.HasActiveSquad) {
                isLeader = PlayerContext.SquadManagerV2.Squad.IsLeader(Player.id);

            }
            _emptyStateText.text = Localization.GetText(isLeader ? _emptySlotLeader : _emptySlotMember);
        }

        private void ShowInvitePanel() {
            CoreGameUI.UIRoot.ScreensManager.chatUiManager.Close();
        }

        #region states setup

        private void SetToWaitingState() {
            HideAll();
            _nickNametext.gameObject.SetActive(true);
            _waitingStatusText.gameObject.SetActive(true);
            _background.gameObject.SetActive(true);
            SetKickButton();
            // Pending invites draw the background at half alpha.
            SetBGTransparency(0.5f);
        }

        private void SetToReadyState() {
            HideAll();
            _nickNametext.gameObject.SetActive(true);
            SetKickButton();
            _background.gameObject.SetActive(true);
            // The member's background uses alpha 0.4 while the member is in game and 0.7
            // otherwise.
            SetBGTransparency(_squadSlot.InGame ? .4f : .7f);
        }

        private void SetRedState(string key) {
            HideAll();
            _nickNametext.gameObject.SetActive(true);
            _errorStatusText.gameObject.SetActive(true);
            _background.gameObject.SetActive(true);
            SetKickButton();
            SetBGTransparency(0.5f);
            _errorStatusText.text = Localization.GetText(key);
        }

        /// <summary>
        /// Every state method starts here, so anything a state needs to show must be turned on
        /// after this call.
        /// </summary>
        private void HideAll() {
            _emptyStateText.gameObject.SetActive(false);
            _nickNametext.gameObject.SetActive(false);
            _errorStatusText.gameObject.SetActive(false);
            _waitingStatusText.gameObject.SetActive(false);
            _kickButton.gameObject.SetActive(false);
            _mySlot.gameObject.SetActive(false);
            _background.gameObject.SetActive(false);
            _emptyBackground.gameObject.SetActive(false);
            _waitingStatusText.gameObject.SetActive(false);
            _leaderIcon.gameObject.SetActive(false);
        }

        /// <summary>
        /// Keeps the background's RGB and replaces only its alpha. A missing background is skipped.
        /// </summary>
        private void SetBGTransparency(float alphaValue)
        {
            if (_background == null)
            {
                return;
            }

            _background.color = new Color(_background.color.r, _background.color.g, _background.color.b, alphaValue);
        }

        /// <summary>
        /// Only ever turns the kick button on, so it relies on HideAll having run first. It reads
        /// SquadManagerV2.Squad without the HasActiveSquad check that SetEmpty makes.
        /// </summary>
        private void SetKickButton() {
            if (PlayerContext.SquadManagerV2.Squad.IsLeader(Player.id)) {
                _kickButton.gameObject.SetActive(true);
            }
        }
        #endregion
    }
}
