/*
 * Context-menu button that invites a player from a clan player profile into the local player's
 * squad. Its button parameters are built once, in the constructor. IsAllowed filters out every
 * case where the invite makes no sense. Execute hands the bound target's player id to the squad
 * manager, as a member relation.
 */
using System;
using BattleMechs.Client.Api.V1.Squads2;
using Game;
using Game.Core;
using Game.Localization;
using GameUI;
using UnityEngine;

namespace ContextActions
{
    public class InvitePlayerToSquad : ButtonAction<ClanPlayerProfileWrapper>
    {
        ButtonForPopupParameters _buttonParametrs;
        private const string _inviteToSquad = "squad/contectmenu_button_invite";
        public InvitePlayerToSquad() : base(false)
        {
            // Built once per instance, so the localized text is looked up when the action is
            // constructed and not again later.
            _buttonParametrs = new ButtonForPopupParameters
            {
                Text = Localization.GetText(_inviteToSquad, true),
                Decision = ButtonDecisionColor.Neutral,
                ButtonAction = this
            };
        }

        public override int ActionWeight
        {
            get { return 0; }
        }

        public override ButtonForPopupParameters ButtonParameters
        {
            get
            {
                return _buttonParametrs;
            }
        }

        public override bool IsAllowed(ClanPlayerProfileWrapper target)
        {
            // Each condition must hold: the UI is up; the current screen is a SquadScreen or its
            // GameObject name contains "PostCombat"; a squad is active and led by the local
            // player; the target is not already in it; and fewer than 6 potential players are
            // counted. With 5 counted, the button still shows.
            return MenuContext.CoreGameUI.IsPresent
                   && (MenuContext.CoreGameUI.UIRoot.ScreensManager.currentScreen is SquadScreen ||
                       MenuContext.CoreGameUI.UIRoot.ScreensManager.currentScreen.gameObject.name.Contains("PostCombat"))
                   && PlayerContext.SquadManager != null
                   && SquadManager.HasActiveSquad
                   && PlayerContext.SquadManager.Squad.IsLeader(Player.id)
                   && !PlayerContext.SquadManager.Squad.InSquad(target.Player.Id)
                   && PlayerContext.SquadManager.Squad.SquadPotentialPlayersCount < 6;
        }

        public override Holder Execute(Action OnSuccess, Action OnError)
        {
            // Uses the target stored by the base class rather than a parameter, so the action must
            // be bound before it runs; the squad manager's holder is returned to the caller.
            return PlayerContext.SquadManager.Invite(_target.Player.Id, Relation.RELATION_MEMBER, OnSuccess, null);
        }


    }
}
