using BattleMechs.Client.Message.Gacha;

namespace MVCS.Services.Happenings
{
    /// <summary>
    /// A happening's settings as the server's garage badge gives them: its id, the preset it was
    /// made from, the level it opens at, its link and when it runs (server milliseconds).
    /// </summary>
    public class HappeningSettings
    {
        public HappeningSettings(GarageBadgeMessage badge)
        {
            Id = badge.Id;
            OriginPresetType = badge.GachaPresetType;
            EntryPoint = badge.EntryPoint;
            MinLevel = badge.MinLevel;
            LinkSettings = badge.ExternalLinks;
            if (badge.DateRangeWithId != null)
            {
                FromTime = badge.DateRangeWithId.fromTime;
                ToTime = badge.DateRangeWithId.toTime;
            }
        }

        public string Id { get; private set; }

        /// <summary>
        /// One of GachaPresetType's names.
        /// </summary>
        public string OriginPresetType { get; private set; }

        public string EntryPoint { get; private set; }

        public int MinLevel { get; private set; }

        /// <summary>
        /// Null when the happening has no link.
        /// </summary>
        public BattleMechs.Client.Message.ExternalLinks LinkSettings { get; private set; }

        public long FromTime { get; private set; }

        /// <summary>
        /// Zero when the happening has no end.
        /// </summary>
        public long ToTime { get; private set; }

        /// <summary>
        /// Whether the server time falls in the happening's range.
        /// </summary>
        public bool IsRunningAt(long serverTime)
        {
            return serverTime >= FromTime && (ToTime == 0 || serverTime < ToTime);
        }
    }
}
