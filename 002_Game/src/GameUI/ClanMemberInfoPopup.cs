/*
 * Shows a popup about one player: a row with the player's details, a row for their clan when they
 * have one, and a grid of action buttons. Start compares the viewer's clan role, read from
 * ClanController, with the viewed player's role and clan, and picks a button set that SetupButtons
 * turns into buttons. The handlers call the clan controller with the player's id, some after a
 * confirmation popup, and most of them close the popup. ClanPlayer and Source must be set before
 * Start runs, as Create does.
 */
using System;
using ClientCommon;
using UnityEngine;
using UnityEngine.UI;
using BattleMechs.Client;
using BattleMechs.Client.Api.V1.Clans;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Clans;
using Game;
using Game.Localization;
using UnityEngine.Events;


namespace GameUI
{
    public class ClanMemberInfoPopup : BasePopupWindow
    {
        #region Unity Inspector

        [SerializeField]
        private Text _captionText;
        [SerializeField]
        private Text _captionTextError;
        [SerializeField]
        private Text _isInClanLabel;
        [SerializeField]
        private Transform _verticalContainer;

        #endregion

        #region Private fields

        /// <summary>
        /// Resource paths for the row prefabs and the locked "clan full" button; the spacing and
        /// padding constants below are applied to the grid in Start.
        /// </summary>
        private const string ClanListElementSinglePrefab = "UI/ListElements/ClanListElementSingle";
        private const string ClanMemberListElementSinglePrefab = "UI/ListElements/ClanMemberListElementSingle";

        private const string ClanIsFullButtonPrefab = "UI/Popups/LockedButtonForPopup";

        private const int ButtonVerticalSpacing = 10;
        private const int ButtonTopPadding = 15;

        private ClanMemberListElementSingle _playerInfo;

        private ClanListElementSingle _clanInfo;

        /// <summary>
        /// Grid that SetupButtons fills; Start sets its alignment, spacing and top padding before
        /// any buttons are added.
        /// </summary>
        public GridButtonsForPopup buttonsForClanMember;

        public ClanMember ClanPlayer;

        /// <summary>
        /// Passed along to the invite, cancel, join-request and request-resolution calls.
        /// </summary>
        public string Source;
        /// <summary>
        /// Viewer's and viewed player's clan roles; Start compares them with &lt;= and ==, so the
        /// order of ClanRole values decides which branch runs.
        /// </summary>
        private ClanRole _myClanRole;
        private ClanRole _selectedPlayerClanRole;

        private int ActiveButtons;

        private static Action<ButtonForPopup> _buttonSetup;
        #endregion
        #region LocTags

        private const string _inviteRejected = "clan/invite_rejected_header";
        private const string _invite = "clan/invite_header";
        private const string _request = "clan/request_header";

        private const string _succesfullyInvitedTag = "clan/success_invite_sent";
        private const string _successRequestClan = "clan/success_request_sent";
        //button names
        private const string _cancelInvitationClanTag = "clan/button_revoke_invite";
        private const string _changeOwnerButtonTag = "clan/button_make_leader";
        private const string _acceptRequest          = "clan/button_accept_request";
		private const string _increaseRoleButtonTag = "clan/button_promote";
		private const string _decreaseRoleButtonTag = "clan/button_degrade";
        private const string _sendInviteTag          = "clan/button_send_invite";	
		private const string _presentButtonTag = "clan/button_make_gift";
		
		private const string _declineRequest = "clan/button_reject";
		
		private const string _kickTag = "clan/button_kick_member";

		#region NewClansLocalization

		private const string _sendRequestClan = "clan/button_send_request";

		#endregion

		private const string _alarmKickTag = "clan/confirm_kick_pilot";
		private const string _alarmMakeOwnerTag = "clan/confirm_promote_to_leader";
		private const string _alarmIncreaseRoleTag = "clan/confirm_promote_pilot";
		private const string _alarmDecreaseRoleTag = "clan/confirm_degrade_pilot";

		private const string _clanMemberTag = "ClanMember";
        private const string _closeTag = "Close";
        private const string _writeMessageButtonTag = "WriteMessage";

        private const string _alarmCancelInviteTag = "AlarmCancelInvite";

        private const string _alarmRequestTrueTag = "SureAcceptPlayer";
        private const string _alarmRequestFalseTag = "SureDeclinePlayer";
        private const string _clanIsFullTag = "clan/button_clan_full";


        /// <summary>
        /// Button sets SetupButtons knows; MemberWatchingPlayer and Rejected add no buttons, and a
        /// value outside the enum throws.
        /// </summary>
        private enum ButtonSetType
        {
            OwnerOfficerWatchingPlayerRequest,
            OwnerOfficerWatchingPlayerInvite,
            OwnerOfficerWatchingMember,
            OwnerOfficerWatchingPlayer,
            OwnerWatchingOfficer,
            MemberWatchingPlayer,
            SameRoleOrLower,
            PlayerWatchingMember,
            Rejected
        }

        #endregion

        #region Public static methods

        /// <summary>
        /// Returns null when the prefab fails to load. Both fields are assigned right after
        /// loading, so they are in place when Unity later calls Start.
        /// </summary>
        public static ClanMemberInfoPopup Create(ClanMember player, string source)
        {
            ClanMemberInfoPopup screen = null;
            if (CoreGameUI.LoadUIScreenPart(ref screen, "UI/Popups/ClanMemberInfoPopup"))
            {
                screen.ClanPlayer = player;
                screen.Source = source;
                screen.Show();
            }

            return screen;
        }
        #endregion

        #region MonoBehaviour


        protected override void Start()
        {
            base.Start();

            // The player row is built for every viewer, including the player themself, before the
            // self check below.
            _playerInfo = InstantinateElement(ClanMemberListElementSinglePrefab).GetComponent<ClanMemberListElementSingle>();
            _playerInfo.transform.SetParent(_verticalContainer.transform, false);
            _playerInfo.transform.localScale = Vector3.one;
            _playerInfo.transform.SetAsFirstSibling();
            _playerInfo.Set(ClanPlayer, ClanListElementType.PlayerSingle);

            if (ClanPlayer.Clan != null)
            {
                _clanInfo = InstantinateElement(ClanListElementSinglePrefab).GetComponent<ClanListElementSingle>();
                _clanInfo.transform.SetParent(_verticalContainer.transform, false);
                _clanInfo.transform.localScale = Vector3.one;
                // The player row was moved to index 0 above; index 2 fixes the clan row's place
                // among the container's children.
                _clanInfo.transform.SetSiblingIndex(2);
                _clanInfo.Set(new ClanInfo(ClanPlayer.Clan.Details), ClanListElementType.ClanSingleForPlayer);
                _isInClanLabel.gameObject.SetActive(true);
            }

            buttonsForClanMember.SetAlignment(TextAnchor.MiddleCenter);
            buttonsForClanMember.VerticalSpacing = ButtonVerticalSpacing;
            buttonsForClanMember.Padding.top = ButtonTopPadding;

            // Viewing your own profile ends here: no button set is chosen and the caption is left
            // untouched.
            if (ClanPlayer.Player.Id == Player.id)
            {
                return;
            }

            // Role is default(ClanRole) when the viewed player has no clan, which is how the
            // checks below tell clanless players apart.
            _selectedPlayerClanRole = ClanPlayer.Role;
            _captionText.text = Localization.GetText(_clanMemberTag);

            // Without a clan of your own, only a player who is in a clan gets a button set,
            // offering a join request or a locked "clan full" button.
            if (!ClanController.Instance.IsClanMember)
            {
                if (_selectedPlayerClanRole != default(ClanRole))
                {
                    SetupButtons(ButtonSetType.PlayerWatchingMember);
                }
                return;
            }
            _myClanRole = ClanController.Instance.MyClanInstance.MyRole;

            // Members of another clan get no buttons. The role check comes first because a
            // non-default role means Clan is not null, so Clan.Details can be read.
            if (_selectedPlayerClanRole != default(ClanRole) && ClanPlayer.Clan.Details.Id != ClanController.Instance.MyClanInstance.Id)
            {
                return;
            }
            // This branch does not return, so the branches below may add more buttons to the same
            // grid. For example, an officer viewing an officer gets only the present button here
            // and nothing after.
            if (_myClanRole <= _selectedPlayerClanRole)
            {
                SetupButtons(ButtonSetType.SameRoleOrLower);
            }
            if (_myClanRole == ClanRole.Officer || _myClanRole == ClanRole.Owner)
            {
                // For a clanless player the order decides the set: a live join request wins over
                // an invite, a live invite offers only revoke, and a rejected invite shows the
                // error caption with no buttons. In every other case, including a rejected request
                // with no invite, the invite button is offered.
                if (_selectedPlayerClanRole == default(ClanRole))
                {
                    var request = ClanController.Instance.MyClanInstance.RequestsAndInvites.Get(ClanPlayer.Player.Id, InviteRequestType.RequestClanSide);
                    var invite  = ClanController.Instance.MyClanInstance.RequestsAndInvites.Get(ClanPlayer.Player.Id, InviteRequestType.InviteClanSide);

                    if (request != null && request.Status != ClanMembershipStatus.Rejected)
                    {
                        SetupButtons(ButtonSetType.OwnerOfficerWatchingPlayerRequest);
                        _captionText.gameObject.SetActive(true);
                        _captionText.text = Localization.GetText(_request);
                    }
                    else if (invite != null && invite.Status != ClanMembershipStatus.Rejected)
                    {
                        SetupButtons(ButtonSetType.OwnerOfficerWatchingPlayerInvite);
                        _captionText.gameObject.SetActive(true);
                        _captionText.text = Localization.GetText(_invite);
                    }
                    else if (invite != null && invite.Status == ClanMembershipStatus.Rejected)
                    {
                        _captionTextError.gameObject.SetActive(true);
                        _captionTextError.text = Localization.GetText(_inviteRejected);
                        SetupButtons(ButtonSetType.Rejected);
                    }
                    else
                    {
                        SetupButtons(ButtonSetType.OwnerOfficerWatchingPlayer);
                    }
                    return;
                }
            }
            // An officer viewing a plain member gets kick, promote and present; an officer viewing
            // anyone else gets no set from here.
            if (_myClanRole == ClanRole.Officer && _selectedPlayerClanRole == ClanRole.Member)
            {
                SetupButtons(ButtonSetType.OwnerOfficerWatchingMember);
                return;
            }
            if (_myClanRole == ClanRole.Owner)
            {
                switch (_selectedPlayerClanRole)
                {
                case ClanRole.Member:
                    SetupButtons(ButtonSetType.OwnerOfficerWatchingMember);
                    break;
                case ClanRole.Officer:
                    SetupButtons(ButtonSetType.OwnerWatchingOfficer);
                    break;
                }
                return;
            }
        }

        #endregion

        #region onClick Methods

        /// <summary>
        /// Hides the chat UI before the bank opens for this clanmate.
        /// </summary>
        public void OnMakePresentButtonClick()//Give a present
        {
            ChatController.Instance.ForceHideChatUI();
            MoneyController.instance.ShowBankClanmate(ClanPlayer);
        }

        public void OnIncreaseRoleButtonClick()
        {
            // The localized text takes the player's name as its format argument. The role change
            // is sent only on confirm, with null for both callbacks, and the popup closes at once.
            UniversalPopup.CreateConfirmation(string.Empty, String.Format(Localization.GetText(_alarmIncreaseRoleTag, false), ClanPlayer.Player.Name), () =>
            {
                ClanController.Instance.MyClanInstance.UpdateClanMemberRole(ClanPlayer.Player.Id, ClanRole.Officer, null, null);
                Close();
            }, displayColor: ButtonDecisionColor.Good);
        }

        public void OnDecreaseRoleButtonClick()
        {
            UniversalPopup.CreateConfirmation(string.Empty, String.Format(Localization.GetText(_alarmDecreaseRoleTag, false), ClanPlayer.Player.Name), () =>
            {
                ClanController.Instance.MyClanInstance.UpdateClanMemberRole(ClanPlayer.Player.Id, ClanRole.Member, null, null);
                Close();
            }, displayColor: ButtonDecisionColor.Good);
        }

        public void OnChangeOwnerButtonClick()
        {
            UniversalPopup.CreateConfirmation(string.Empty, String.Format(Localization.GetText(_alarmMakeOwnerTag, false), ClanPlayer.Player.Name), () =>
            {
                ClanController.Instance.MyClanInstance.ChangeClanLeader(ClanPlayer.Player.Id);
                Close();
            }, displayColor: ButtonDecisionColor.Good);
        }

        public void OnKickClanMember()
        {
            // Closes the popup if the kick fails. On confirm the popup is also closed right after
            // the request is sent, so this call can come after it is already closed.
            ErrorCallback errorCallback = (status, code, message) =>
            {
                Close();
            };

            UniversalPopup.CreateConfirmation(string.Empty, String.Format(Localization.GetText(_alarmKickTag, false), ClanPlayer.Player.Name), () =>
            {
                ClanController.Instance.MyClanInstance.KickFromClan(ClanPlayer.Player.Id, errorCallback);
                Close();
            }, displayColor: ButtonDecisionColor.Good);
        }

		/// <summary>
		/// On success, shows a notice and closes; the other callback only stops the grid's loading
		/// indicator and leaves the popup open.
		/// </summary>
		private void sendInvite()
		{
			ClanController.Instance.MyClanInstance.SendInviteToPlayer(ClanPlayer.Player.Id, Source,
				() =>
				{
					UniversalPopup.CreateSimple(Localization.GetText(_succesfullyInvitedTag, false), null);

					Close();
				},
				() =>
				{
					buttonsForClanMember.ShowHideLoading(false);
				});
		}

		/// <summary>
		/// Closes right after the request, without waiting for any result.
		/// </summary>
		private void cancelInvite()
		{
			ClanController.Instance.MyClanInstance.CancelInvite(ClanPlayer.Player.Id, Source);
			Close();
		}


        public void OnWriteMessageButtonClick()
        {
        }

        /// <summary>
        /// The same closing action fills both callback slots, so the popup closes whichever one the
        /// controller invokes.
        /// </summary>
        private void ResolveJoinRequest(bool accept)
        {
            var onSuccess = new Action(() =>
            {
                Close();
            });
            ClanController.Instance.MyClanInstance.ResolveJoinRequest(ClanPlayer.Player.Id, accept, Source, onSuccess, onSuccess);
        }

		#endregion

		#region NewClansRegion

		/// <summary>
		/// Sends the join request to the viewed player's clan. On success it shows a notice and
		/// refreshes your own clan details before closing; the other callback just closes.
		/// </summary>
		private void OnSendRequestButtonClick()
		{
			Action close = () =>
			{
				Close();
			};

			var clan = new ClanInfo(ClanPlayer.Clan.Details);

			clan.SendJoinRequest(Source,
				()=>
				{
					UniversalPopup.CreateSimple(Localization.GetText(_successRequestClan, false), null);
					
					ClanController.Instance.UpdateMyClanDetails();
					
					close();
				},
				close
			);
		}

		#endregion

		/// <summary>
		/// Adds the buttons for one set to buttonsForClanMember, each with a localized label, a
		/// handler and a colour.
		/// </summary>
		private void SetupButtons(ButtonSetType _buttonSetType)
		{
			switch (_buttonSetType)
			{
				case ButtonSetType.OwnerOfficerWatchingPlayerRequest:
				{
					buttonsForClanMember
						.AddButton(GetLocString(_declineRequest), () => ResolveJoinRequest(false), ButtonDecisionColor.Neutral, true)
						.AddButton(GetLocString(_acceptRequest), () => ResolveJoinRequest(true), ButtonDecisionColor.Good, true);
					break;
				}
				case ButtonSetType.OwnerOfficerWatchingPlayerInvite:
				{
					buttonsForClanMember.AddButton(GetLocString(_cancelInvitationClanTag), cancelInvite, ButtonDecisionColor.Neutral, true);
					break;
				}

				case ButtonSetType.OwnerOfficerWatchingMember:
				{
					buttonsForClanMember
						.AddButton(GetLocString(_kickTag), OnKickClanMember, ButtonDecisionColor.Neutral, false)
						.AddButton(GetLocString(_increaseRoleButtonTag), OnIncreaseRoleButtonClick, ButtonDecisionColor.Neutral, false)
						.AddButton(GetLocString(_presentButtonTag), OnMakePresentButtonClick, ButtonDecisionColor.Good, false);
					break;
				}
				case ButtonSetType.OwnerOfficerWatchingPlayer:
				{
					buttonsForClanMember.AddButton(GetLocString(_sendInviteTag), sendInvite, ButtonDecisionColor.Good, true);
					break;
				}

				case ButtonSetType.OwnerWatchingOfficer:
				{
					// Overrides the MiddleCenter alignment set in Start for this four-button set.
					buttonsForClanMember.SetAlignment(TextAnchor.LowerLeft);
					buttonsForClanMember
						.AddButton(GetLocString(_changeOwnerButtonTag), OnChangeOwnerButtonClick, ButtonDecisionColor.Neutral, false)
						.AddButton(GetLocString(_kickTag), OnKickClanMember, ButtonDecisionColor.Neutral, false)
						.AddButton(GetLocString(_decreaseRoleButtonTag), OnDecreaseRoleButtonClick, ButtonDecisionColor.Neutral, false)
						.AddButton(GetLocString(_presentButtonTag), OnMakePresentButtonClick, ButtonDecisionColor.Good, false);
					break;
				}

				case ButtonSetType.MemberWatchingPlayer:
					break;
				case ButtonSetType.SameRoleOrLower:
				{
					buttonsForClanMember.AddButton(GetLocString(_presentButtonTag), false, 0, OnMakePresentButtonClick, ButtonDecisionColor.Good, false);
					break;
				}

				case ButtonSetType.PlayerWatchingMember:
				{
					// Worked case: with a limit of 30, a clan of 29 gets the request button and a
					// clan of 30 gets the locked button.
					if (ClanPlayer.Clan.Details.ParticipantsCount < ClanController.ClanSettings.MaxClanParticipantsCount)
					{
						buttonsForClanMember.AddButton(GetLocString(_sendRequestClan), false, 0, OnSendRequestButtonClick, ButtonDecisionColor.Good, false);
					}
					else
					{
						// The locked prefab is set up through a callback with the "clan full"
						// label and Neutral colour; no click handler is given.
						buttonsForClanMember.AddSpecialButton(
							ClanIsFullButtonPrefab,
							(ButtonForPopup btn) => btn.Set(Localization.GetText(_clanIsFullTag), false, 0, ButtonDecisionColor.Neutral));
					}

					break;
				}
				case ButtonSetType.Rejected:
				{ 
					break;
				}
				default:
				{
					throw new ArgumentOutOfRangeException();
				}
			}
		}

        private string GetLocString(string tag)
        {
            return Localization.GetText(tag);
        }


        
    }
}
