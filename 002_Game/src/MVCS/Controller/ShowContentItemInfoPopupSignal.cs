using BattleMechs.Client.Message.Gacha.Reward;
using strange.extensions.signal.impl;

namespace MVCS.Controller
{
    /// <summary>
    /// Carries the content item (a reward, a shard) whose info popup is to be shown.
    /// </summary>
    public class ShowContentItemInfoPopupSignal : Signal<ContentItemInfo>
    {}
}
