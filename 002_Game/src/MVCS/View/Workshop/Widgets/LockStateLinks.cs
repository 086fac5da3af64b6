/*
 * Shows why a workshop entry is locked: a player-level line and a workshop-level line, each
 * visible only when its requirement is unmet and filled with the required value as upper-case
 * localized text.
 */
using Game.Localization;
using Solvovel.App.Components.Links;
using Solvovel.App.Components.Links.Common;
using Solvovel.App.Utils.Extensions;

namespace MVCS.View.Workshop.Widgets
{
    public class LockStateLinks : LinkNode
    {
        private TextLinks PlayerLevelLock => RequireLinks<TextLinks>("#player-level");
        private TextLinks WorkshopLevelLock => RequireLinks<TextLinks>("#workshop-level");


        public void SetData(WorkshopRequirementData playerLevel, WorkshopRequirementData workshopLevel)
        {
            PlayerLevelLock.TrySetVisible(!playerLevel.IsFullfiled);
            // The text is set even while the line is hidden.
            PlayerLevelLock.Label.TrySetText(Localization.LocalizeFormat("workshop_player_lvl_req", playerLevel.Value).ToUpper());
            WorkshopLevelLock.TrySetVisible(!workshopLevel.IsFullfiled);
            WorkshopLevelLock.Label.TrySetText(Localization.LocalizeFormat("workshop_level_req", workshopLevel.Value).ToUpper());
        }
    }
}
