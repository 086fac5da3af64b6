using Game.Localization;

namespace MVCS.View.EquipmentStrip
{
    /// <summary>
    /// The localized names of slot kinds: a weapon slot by its primary kind (heavy, mid, ability,
    /// regular), a module slot by its module type.
    /// </summary>
    public static class EquipmentFlagsUIUtils
    {
        private const string SlotKeyPrefix = "equipment/slot/";
        private const string ModuleSlotKeyPrefix = "modules/slot/";

        /// <summary>
        /// A slot type such as MechFullInfo.GetPrimarySlotType gives; SlotHeavy reads
        /// "equipment/slot/slotheavy".
        /// </summary>
        public static string GetSlotTypeLocale(EquipmentFlags slotType)
        {
            return Localization.GetText(SlotKeyPrefix + slotType.ToString().ToLowerInvariant());
        }

        /// <summary>
        /// The kind of slot the weapon fits, by the same priority as the mech's slots.
        /// </summary>
        public static string GetEquipSlotType(EquipmentFullInfo equipment)
        {
            return GetSlotTypeLocale(MechFullInfo.GetPrimarySlotType((EquipmentFlags)equipment.GetSlotFlags()));
        }

        public static string GetSlotType(ModuleFullInfo module)
        {
            return Localization.GetText(ModuleSlotKeyPrefix + (module.ModuleType ?? string.Empty).ToLowerInvariant());
        }
    }
}
