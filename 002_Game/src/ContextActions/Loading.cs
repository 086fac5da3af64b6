/*
 * Placeholder button shown in a clan player's context menu while clan data is still loading. It
 * renders a dedicated loading prefab and carries no text. Running it does nothing except report an
 * error.
 */
using System;
using Game;
using Game.Core;
using GameUI;
using GameUI.View.Clans;

namespace ContextActions
{
    public class Loading : ButtonAction<ClanPlayerProfileWrapper>
    {
        ButtonForPopupParameters _buttonParametrs;
        private const string _clanIsFullTag = "clan/button_clan_full";
        const string ClanIsFullButtonPrefab = "UI/Popups/LoadingButtonForPopup";

        public Loading() : base(false)
        {
            _buttonParametrs = new ButtonForPopupParameters
            {
                PrefabPath = ClanIsFullButtonPrefab
            };
        }

        public override int ActionWeight
        {
            get { return 0; }
        }

        public override ButtonForPopupParameters ButtonParameters
        {
            get { return _buttonParametrs; }
        }

        public override bool IsAllowed(ClanPlayerProfileWrapper target)
        {
            // Visible only until the clan controller has finished initializing; once IsInited
            // turns true, the placeholder drops out.
            return !MenuContext.ClanController.IsInited;
        }

        public override Holder Execute(Action OnSuccess, Action OnError)
        {
            // The button exists only to be seen, so running it signals the error callback straight
            // away and returns no holder.
            OnError();
            return null;
        }
    }
}
