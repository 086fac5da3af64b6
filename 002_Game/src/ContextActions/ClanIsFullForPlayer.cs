/*
 * Defines a popup button action for a clan player profile. The action is allowed only when the
 * viewer is in no clan, the profile's player is not the owner, and the clan is at capacity. Its
 * button shows a localized label on a locked-button prefab. Executing it reports failure at once.
 */
using Game.Core;
using Game.Core.View;
using Game.Localization;

namespace ContextActions
{
    public class ClanIsFullForPlayer : ButtonAction<ClanPlayerProfileWrapper>
    {
        GameUI.ButtonForPopupParameters _buttonParametrs;

        const string _clanIsFullTag = "clan/button_clan_full";
        const string ClanIsFullButtonPrefab = "UI/Popups/LockedButtonForPopup";

        public ClanIsFullForPlayer() : base(false)
        {
            _buttonParametrs = new GameUI.ButtonForPopupParameters
            {
                Text = Localization.GetText(_clanIsFullTag, true),
                PrefabPath = ClanIsFullButtonPrefab
            };
        }

        public override int ActionWeight
        {
            get { return 0; }
        }

        public override GameUI.ButtonForPopupParameters ButtonParameters
        {
            get { return _buttonParametrs; }
        }

        public override bool IsAllowed(ClanPlayerProfileWrapper target)
        {
            var allowed = true;

            // The clan's own capacity wins when set, otherwise the global maximum applies; e.g.
            // with no capacity and a global maximum of 30, a clan holding 30 players counts as
            // full.
            var maxClanParticipants = target.Clan.Details.Capacity ?? ClanController.ClanSettings.MaxClanParticipantsCount;

            allowed &= !MenuContext.ClanController.IsClanMember;
            allowed &= target.Role != ClanRole.Owner;
            allowed &= target.Clan.Details.ParticipantsCount >= maxClanParticipants;

            return allowed;
        }

        public override Holder Execute(System.Action OnSuccess, System.Action OnError)
        {
            // The error callback runs immediately and no work is started, which is why no holder
            // is returned.
            OnError();

            return null;
        }
    }
}
