/*
 * Turns an upgradable mech, equipment or module into a flat list of TraitData rows. Each row holds
 * a stat's current value, its next-level value, and start and top values used as bounds, plus a
 * shared command. CreateWithCommand is the only entry point, and the constructor runs an extractor
 * for each runtime type the item matches, so other item types yield an empty list. Each extractor
 * returns without rows when the next-level clone is missing or invalid. For equipment and mech
 * abilities, the stats to show come from TraitsSettings entries, which supply the extractors and
 * aggregators.
 */
using System;
using System.Collections.Generic;
using Game.Core;
using Solvovel.App.Services;
using Solvovel.App.Services.Inventory;
using Solvovel.App.Utils.Extensions;
using Card = Solvovel.App.Services.Inventory.Card;

namespace MVCS.View.Upgrade {
    /// <summary>
    /// One displayed stat; MinValue and MaxValue come from the start and top versions of the item.
    /// </summary>
    public class TraitData {
        public string Type;
        public TraitCommand Command;

        public float Value;
        public float NextValue;
        public float MinValue;
        public float MaxValue;
    }

    public class TraitsCollection {
        private const string MechHealthTraitType = "mech-health";
        private const string MechSpeedTraitType = "mech-speed";
        private const string EquipDisplayTypePrefix = "equip-";
        private const string ModuleDisplayTypePrefix = "module-";

        private readonly TraitCommand _command;
        private readonly List<TraitData> _items;
        private readonly TraitsSettings _settings;

        /// <summary>
        /// Each cast that succeeds runs its extractor, and each cast that fails is skipped.
        /// </summary>
        private TraitsCollection(TraitCommand command, IUpgradableItem item, TraitsSettings settings) {
            _command = command;
            _items = new List<TraitData>();
            _settings = settings;

            (item as MechFullInfo).May(ExtractMechTraits);
            (item as EquipmentFullInfo).May(ExtractEquipmentTraits);
            (item as ModuleFullInfo).May(ExtractModuleTraits);
        }

        public static IList<TraitData> CreateWithCommand(TraitCommand command, IUpgradableItem item, TraitsSettings settings) {
            return new TraitsCollection(command, item, settings)._items;
        }

        /// <summary>
        /// Mechs get health and speed rows first, then ability rows. The start mech uses the
        /// current rank, the top mech uses the next-level clone's rank, and both use the current
        /// skin.
        /// </summary>
        private void ExtractMechTraits(MechFullInfo mech) {
            var nextLevelItem = mech.CloneNextLevel() as MechFullInfo;
            if (nextLevelItem == null || !nextLevelItem.IsValid) {
                return;
            }

            var startItem = ShopMechsService.GetStartMech(mech.TypeId, mech.Rank, mech.SkinId);
            var topItem = ShopMechsService.GetTopMech(nextLevelItem.TypeId, nextLevelItem.Rank, mech.SkinId);

            PushTrait(MechHealthTraitType, mech, nextLevelItem, startItem, topItem, m => m.HealthPoints);
            PushTrait(MechSpeedTraitType, mech, nextLevelItem, startItem, topItem, m => m.Speed);

            ExtractMechAbilities(mech);
        }

        /// <summary>
        /// Groups ability slots by AbilityUpgradeType, so slots 2 and 5 holding the same upgrade
        /// type give one entry with [2, 5]. Abilities with no upgrade type are left out.
        /// </summary>
        private void ExtractMechAbilities(MechFullInfo mech) {
            var abilities = new Dictionary<string, List<int>>();
            for (int slot = 0, count = mech.AvailableSlotsCount; slot < count; slot++) {
                var slotType = mech.GetPrimarySlotType(slot);
                if (slotType == EquipmentFlags.SlotAbility) {
                    var ability = mech.GetEquipmentInSlot(slot);
                    if (string.IsNullOrEmpty(ability.AbilityUpgradeType)) {
                        continue;
                    }

                    List<int> items;
                    if (abilities.TryGetValue(ability.AbilityUpgradeType, out items)) {
                        items.Add(slot);
                    } else {
                        abilities.Add(ability.AbilityUpgradeType, new List<int> {slot});
                    }
                }
            }

            // Each settings entry for a key produces one row that is aggregated over every slot in
            // its group.
            foreach (var pair in abilities) {
                foreach (var settings in _settings.FindAll(pair.Key)) {
                    PushAbilityTrait(mech, pair.Value, settings);
                }
            }
        }

        /// <summary>
        /// Fills four parallel arrays with one cell per slot and reduces each array with the
        /// entry's aggregator. A slot whose clone or next-level clone is missing or invalid keeps 0
        /// in all four arrays, and the aggregator still receives that 0.
        /// </summary>
        private void PushAbilityTrait(MechFullInfo mech, IList<int> slots, TraitsSettings.Entry settings) {
            var count = slots.Count;
            var current = new float[count];
            var next = new float[count];
            var start = new float[count];
            var top = new float[count];

            var extractor = settings.Extractor;
            
            for (var slot = 0; slot < count; slot++) {
                var slotData = slots[slot];
                // Values are taken at the mech's own level and rank.
                var currentItem = mech.GetEquipmentInSlot(slotData).Clone(mech.Level, mech.Rank) as EquipmentFullInfo;
                if (currentItem == null || !currentItem.IsValid) {
                    continue;
                }

                var nextLevelItem = currentItem.CloneNextLevel() as EquipmentFullInfo;
                if (nextLevelItem == null || !nextLevelItem.IsValid) {
                    continue;
                }

                current[slot] = extractor(currentItem);
                next[slot] = extractor(nextLevelItem);
                start[slot] = extractor(EquipmentAdapter.GetStartEquipment(currentItem.TypeId, currentItem.Rank));
                top[slot] = extractor(EquipmentAdapter.GetTopEquipment(currentItem.TypeId, currentItem.Rank));
            }

            var aggregator = settings.Aggregator;
            _items.Add(new TraitData {
                Type = settings.TraitType,
                Value = aggregator(current),
                NextValue = aggregator(next),
                MinValue = aggregator(start),
                MaxValue = aggregator(top),
                Command = _command
            });
        }

        /// <summary>
        /// Equipment rows come from two settings keys: the equip- prefix plus the lowercased
        /// display type, and the ability upgrade type when it is set. Both keys use the same
        /// current, next, start and top items.
        /// </summary>
        private void ExtractEquipmentTraits(EquipmentFullInfo equip) {
            var nextLevelItem = equip.CloneNextLevel() as EquipmentFullInfo;
            if (nextLevelItem == null || !nextLevelItem.IsValid) {
                return;
            }

            var startItem = EquipmentAdapter.GetStartEquipment(equip.TypeId, equip.Rank);
            var topItem = EquipmentAdapter.GetTopEquipment(equip.TypeId, equip.Rank);

            var traitKey = EquipDisplayTypePrefix + equip.displayType.ToString().ToLowerInvariant();
            foreach (var settings in _settings.FindAll(traitKey)) {
                PushTrait(settings.TraitType, equip, nextLevelItem, startItem, topItem, settings.Extractor);
            }

            if (string.IsNullOrEmpty(equip.AbilityUpgradeType)) {
                return;
            }

            foreach (var settings in _settings.FindAll(equip.AbilityUpgradeType)) {
                PushTrait(settings.TraitType, equip, nextLevelItem, startItem, topItem, settings.Extractor);
            }
        }

        /// <summary>
        /// Makes one row per stat, keyed by module- plus the stat name. The start item is a new
        /// level 1 module of the same type and rank.
        /// </summary>
        private void ExtractModuleTraits(ModuleFullInfo module) {
            var nextLevelItem = module.CloneNextLevel() as ModuleFullInfo;
            if (nextLevelItem == null || !nextLevelItem.IsValid) {
                return;
            }

            var startItem = new ModuleFullInfo(module.TypeId, 1, module.Rank);
            var topItem = MenuContext.ModulesService.GetTopModule(module.TypeId, module.Rank);

            for (var i = 0; i < module.Stats.Count; i++) {
                var index = i; // Required for closure issue.
                // Uses IntValue when it is present and otherwise DoubleValue as a float, reading
                // the same index on all four items.
                PushTrait(ModuleDisplayTypePrefix + module.Stats[i].Name, module, nextLevelItem, startItem, topItem,
                    m => m.Stats[index].IntValue ?? (float)m.Stats[index].DoubleValue.Value);
            }
        }

        /// <summary>
        /// Applies the extractor to the current, next, start and top items, and appends one row
        /// that carries the shared command.
        /// </summary>
        private void PushTrait<T>(string type, T current, T next, T start, T top, Func<T, float> extractFunc) where T : IUpgradableItem {
            _items.Add(new TraitData {
                Type = type,
                Value = extractFunc(current),
                NextValue = extractFunc(next),
                MinValue = extractFunc(start),
                MaxValue = extractFunc(top),
                Command = _command
            });
        }
    }
}
