/*
 * Lays out a clan context popup for a single invite or request. It picks the action target type
 * from the local player's clan membership and from whether the entry is an invite or a request. It
 * sets the caption, using the red error caption for rejected entries and the normal title
 * otherwise. It then collects the matching actions through the base GetActions.
 */
using BattleMechs.Client.Api.V1.Clans;
using BattleMechs.Client.Api.V1.Players;
using Game;
using Game.Core;
using Game.Localization;
using UnityEngine;
using Assets.src.MVCS.Services.Player.Clan;
using Localization = Game.Localization.Localization;

namespace GameUI
{
	public class InviteRequestStrategy : ClanContextBasePopupStrategy
    {
        private ClanInviteRequestUnified _inviteRequest;

        private const int SpacingForTwoButtons = 30;
        private const string _inviteRejectedTag = "clan/invite_rejected_header";
        private const string _requestRejectedTag = "clan/request_rejected_header";
        private const string _invite = "clan/invite_header";
        private const string _request = "clan/request_header";

        /// <summary>
        /// The buttons grid is stored in the base class's _buttons, which the layout methods
        /// change.
        /// </summary>
        public InviteRequestStrategy(GridButtonsForPopup buttons, ClanInviteRequestUnified inviteRequest, ClanContextBasePopup parentPopup, string source) :
            base(source, parentPopup)
        {
            _inviteRequest = inviteRequest;
            _buttons = buttons;
        }

        public override void BuildLayout()
        {
            // Clan members get clan-side targets (InviteToClan, ClanRequestsOfMembership), while
            // non-members get player-side ones (PlayerInviteToClan, PlayerRequestToClan).
            if (MenuContext.ClanController.IsClanMember)
            {
                if (_inviteRequest.Type == InviteRequestType.Invite)
                {
                    SetInvite();
                    // TargetType is cast with as, so a target of another class arrives at
                    // GetActions as null.
                    GetActions<InviteToClan>(_inviteRequest.TargetType as InviteToClan);
                }

                if (_inviteRequest.Type == InviteRequestType.Request)
                {
                    SetRequest();
                    GetActions<ClanRequestsOfMembership>(_inviteRequest.TargetType as ClanRequestsOfMembership);
                }
            }
            else
            {
                if (_inviteRequest.Type == InviteRequestType.Invite)
                {
                    SetInvite();
                    GetActions<PlayerInviteToClan>(_inviteRequest.TargetType as PlayerInviteToClan);
                }

                if (_inviteRequest.Type == InviteRequestType.Request)
                {
                    SetRequest();
                    GetActions<PlayerRequestToClan>(_inviteRequest.TargetType as PlayerRequestToClan);
                }
            }
        }

        private void SetInvite()
        {
            if (_inviteRequest.Status == ClanMembershipStatus.Rejected)
            {
                SetRedText(_inviteRejectedTag);
            }
            else
            {
                // Only invites that have not been rejected get the extra left padding and spacing
                // of 30.
                _buttons.Padding.left = SpacingForTwoButtons;
                _buttons.Spacing = SpacingForTwoButtons;
                SetTitle(_invite);
            }
        }

        private void SetRequest()
        {
            if (_inviteRequest.Status == ClanMembershipStatus.Rejected)
            {
                SetRedText(_requestRejectedTag);
            }
            else
            {
                _parentPopup._captionText.text = Localization.GetText(_request, true);
                SetTitle(_request);
            }
        }

        /// <summary>
        /// SetRedText and SetTitle switch between the two caption objects, so exactly one of them
        /// is visible after either call.
        /// </summary>
        private void SetRedText(string key)
        {
            _parentPopup._captionText.gameObject.SetActive(false);
            _parentPopup._captionTextError.gameObject.SetActive(true);
            _parentPopup._captionTextError.text = Localization.GetText(key, true);
        }

        private void SetTitle(string key)
        {
            _parentPopup._captionTextError.gameObject.SetActive(false);
            _parentPopup._captionText.gameObject.SetActive(true);
            _parentPopup._captionText.text = Localization.GetText(key, true);
        }
	}
}
