/*
 * Profile button on a player's invitation to a clan, which opens the profile screen of the
 * inviting clan's owner. The click handler is set directly in the button parameters, not routed
 * through a ButtonAction. Execute only confirms success.
 */
using System;
using System.Collections.Generic;
using BattleMechs.Client.Api.V1.Players;
using Game.Core;
using Game.Localization;
using GameUI;

namespace ContextActions
{
    public class ProfileMemberOnPlayerInviteToClanAction : ButtonAction<PlayerInviteToClan>
    {
        ButtonForPopupParameters _buttonParametrs;
        const string _profileButtonTag = "profile/button_profile";

        public ProfileMemberOnPlayerInviteToClanAction() : base(true)
        {
            // ButtonAction is null because the click goes through OnClick instead. The lambda
            // reads _target when clicked, so it follows whichever invite was bound last.
            _buttonParametrs = new ButtonForPopupParameters
            {
                Text = Localization.GetText(_profileButtonTag, true),
                ButtonAction = null,
                OnClick = () =>
                {
                    var arg = new Dictionary<string, string>();
                    // The profile screen is keyed by "player_id", and the value passed is the clan
                    // owner's id, not the invited player's.
                    arg.Add("player_id", _target.Clan.Owner.Id);
                    UIScreen.Show(ScreensManager.Screens.Profile, arg);
                },
                Decision = ButtonDecisionColor.Neutral
            };
        }

        public override int ActionWeight
        {
            get { return 1; }
        }

        public override ButtonForPopupParameters ButtonParameters
        {
            get { return _buttonParametrs; }
        }

        public override Holder Execute(Action OnSuccess, Action OnError)
        {
            // No server call is needed, so success is reported immediately and no holder is
            // returned.
            OnSuccess();
            return null;
        }
    }
}
