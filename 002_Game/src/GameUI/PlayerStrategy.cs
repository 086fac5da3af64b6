/*
 * Fills a clan context popup with the actions allowed for one player's profile, and aligns the
 * buttons lower-left when GetActions reports a single button state.
 */
using BattleMechs.Client.Api.V1.Clans;
using Game;
using UnityEngine;

namespace GameUI
{
	public class PlayerStrategy : ClanContextBasePopupStrategy
    {
        private ClanPlayerProfileWrapper _clanPlayer;

        public PlayerStrategy(GridButtonsForPopup buttons, ClanPlayerProfileWrapper clanPlayer, ClanPlayerBasePopup parentPopup, string source) :
            base(source, parentPopup)
        {
            _buttons = buttons;
            _clanPlayer = clanPlayer;
        }


        public override void BuildLayout()
        {
            if (GetActions(_clanPlayer) == TooglableButtonsState.Single)
                _buttons.SetAlignment(TextAnchor.LowerLeft);
        }
    }
}
