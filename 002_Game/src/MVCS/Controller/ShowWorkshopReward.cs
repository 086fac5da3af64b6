using System.Collections.Generic;
using BattleMechs.Client.Message.Gacha.Reward;
using strange.extensions.signal.impl;

namespace MVCS.Controller
{
    /// <summary>
    /// Carries the workshop's rewards to show, and whether they were bought rather than produced.
    /// </summary>
    public class ShowWorkshopReward : Signal<List<ContentItemInfo>, bool>
    {
        /// <summary>
        /// Shows produced rewards.
        /// </summary>
        public void Dispatch(List<ContentItemInfo> rewards)
        {
            Dispatch(rewards, false);
        }
    }
}
