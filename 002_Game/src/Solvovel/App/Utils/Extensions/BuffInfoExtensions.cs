using BattleMechs.Client.Message.Buff;
using Game.Core;

namespace Solvovel.App.Utils.Extensions
{
    /// <summary>
    /// A shop buff's state for the player, read from the menu's buff shop service.
    /// </summary>
    public static class BuffInfoExtensions
    {
        /// <summary>
        /// Buffs of one effect share an icon, so the icon id is the classifier (the id without
        /// one).
        /// </summary>
        public static string GetIconId(this BuffInfo buff)
        {
            return string.IsNullOrEmpty(buff.Classifier) ? buff.Id : buff.Classifier;
        }

        /// <summary>
        /// The player holds at least one unused.
        /// </summary>
        public static bool IsStored(this BuffInfo buff)
        {
            var stored = FindStored(buff);
            return stored != null && stored.Amount > 0;
        }

        /// <summary>
        /// Stored and not yet seen in the shop.
        /// </summary>
        public static bool IsNew(this BuffInfo buff)
        {
            var stored = FindStored(buff);
            return stored != null && stored.NewBuffs > 0;
        }

        /// <summary>
        /// Running and not yet seen in the shop.
        /// </summary>
        public static bool IsNewActive(this BuffInfo buff)
        {
            var active = FindActive(buff);
            return active != null && active.NewBuff > 0;
        }

        /// <summary>
        /// Seconds the running buff has left; zero when it doesn't run.
        /// </summary>
        public static long GetElapsedTimeInSeconds(this BuffInfo buff)
        {
            var active = FindActive(buff);
            return active != null ? System.Math.Max(0, (active.ActiveTill - ServerTimeUtils.currentServerTime)/1000) : 0;
        }

        private static StoredBuff FindStored(BuffInfo buff)
        {
            var service = MenuContext.BuffShopService;
            var stored = service != null ? service.Stored : null;
            return stored != null ? stored.Find(x => x.id == buff.Id) : null;
        }

        private static ActiveBuff FindActive(BuffInfo buff)
        {
            var service = MenuContext.BuffShopService;
            return service != null ? service.FindActive(buff.Id) : null;
        }
    }
}
