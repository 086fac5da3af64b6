using System.Collections.Generic;
using BattleMechs.Client.Message.Gacha;

namespace MVCS.Services.Happenings.Containers
{
    /// <summary>
    /// The lottery happening: its settings and the gacha containers it offers.
    /// </summary>
    public class LuckyHappening : IHappening
    {
        public LuckyHappening(HappeningSettings settings, List<GachaContainerSettings> containers)
        {
            Settings = settings;
            GachaContainers = containers ?? new List<GachaContainerSettings>();
        }

        public HappeningSettings Settings { get; private set; }

        public List<GachaContainerSettings> GachaContainers { get; private set; }

        public bool IsActive()
        {
            return Settings.IsRunningAt(ServerTimeUtils.currentServerTime);
        }
    }
}
