using BattleMechs.Client.Message.Gacha.Reward;
using strange.extensions.signal.impl;

namespace MVCS.Controller
{
    /// <summary>
    /// Carries a workshop reward to be shown as a bubble over the screen.
    /// </summary>
    public class ShowBubbledWorkshopReward : Signal<ContentItemInfo>
    {}
}
