/*
 * Builds the shop and storage lists for one strip slot. UpdateEquip and UpdateModules clear the
 * shop list, reload the player's item order in reverse, rebuild the storage stacks and then wrap
 * each shop item. Shop wrapping must come after stacking, because it reads the per-type storage
 * stacks to count owned copies. Stacking sorts items with this class's Compare, groups them by
 * type id and merges unequipped items of equal rank and level into shared stacks, while an
 * equipped item gets a stack of its own. GetItemsFor hands out the internal lists themselves, so
 * callers see the contents change on later updates.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using BattleMechs.Client.Message;

using Game;
using Game.Core;
using Game.Resource;

using Solvovel.App.Utils.Extensions;

namespace MVCS.View.EquipmentStrip.Model {
    public class EquipmentStacker : IComparer<IUpgradableItem> {
        /// <summary>
        /// Storage stacks per type id, in the order Compare gave them; cleared on every stacking
        /// pass.
        /// </summary>
        private readonly Dictionary<string, List<EquipmentStack>> _storageEquipmentsByType =
            new Dictionary<string, List<EquipmentStack>>();

        private readonly List<EquipmentStack> _storageItems = new List<EquipmentStack>();
        private readonly List<EquipmentStack> _shopItems = new List<EquipmentStack>();
        /// <summary>
        /// The player's item order reversed; OrderStackItems places storage types in this sequence.
        /// </summary>
        private readonly List<string> _itemsOrder = new List<string>();

        private EquipmentStack _equippedItem;

        public EquipmentStacker() {
        }

        public int GetEquippedIndex() {
            // Returns -1 when the equipped stack is not in the storage list, for example after a
            // temporal slot has set it to null.
            return _storageItems.IndexOf(_equippedItem);
        }

        public void UpdateModules(int slotId, MechFullInfo mech) {
            _shopItems.Clear();
            _itemsOrder.Clear();
            var shopModules = MenuContext.ModulesService.GetShopModules(mech.TypeId,
                                                                        mech.ModuleSlots[slotId].SlotType);
            _itemsOrder.AddRange(Player.equipment.GetItemsOrder());
            _itemsOrder.Reverse();
            var allModules = MenuContext.ModulesService.GetPlayerModules(mech, slotId);
            // Temporal slots are not stacked. The player's modules go to the front of the shop
            // list, shop entries of the same type ids are removed so each type appears once, and
            // storage is emptied.
            if (string.Equals(mech.GetModuleSlotTypeByIndex(slotId), ModuleSlotType.TEMPORAL.ToString())) {
                foreach (var module in allModules) {
                    shopModules.RemoveAll(x => x.TypeId.Equals(module.TypeId));
                }
                shopModules.InsertRange(0, allModules);
                _storageEquipmentsByType.Clear();
                _storageItems.Clear();
                _equippedItem = null;
            } else {
                StackStorageItems(allModules);
            }

            shopModules.Map(WrapShopItem, _shopItems);
        }

        public void UpdateEquip(int slotId, MechFullInfo mech) {
            _shopItems.Clear();
            _itemsOrder.Clear();
            var shopEquip = EquipmentAdapter.GetShopEquipment(mech.GetSlotFlags(slotId));
            _itemsOrder.AddRange(Player.equipment.GetItemsOrder());
            _itemsOrder.Reverse();
            var freeEquip = Player.equipment.GetFreeEquipment(mech.Id,
                                                              slotId,
                                                              (int)mech.GetSlotFlags(slotId),
                                                              true,
                                                              false);
            StackStorageItems(freeEquip);
            shopEquip.Map(WrapShopItem, _shopItems);
        }

        public List<EquipmentStack> GetItemsFor(EquipmentStripViewMode viewMode) {
            switch (viewMode) {
                case EquipmentStripViewMode.Shop:
                    return _shopItems;
                case EquipmentStripViewMode.Storage:
                    return _storageItems;
                default:
                    throw new ArgumentException("Unexpeceted equipment view mode: " + viewMode);
            }
        }

        /// <summary>
        /// Listed types come first, in _itemsOrder sequence, and any remaining types follow in
        /// dictionary enumeration order. Within a type, stacks keep their sorted order. Example:
        /// order [B, A] with storage types A, B, C gives B's stacks, then A's, then C's.
        /// </summary>
        private List<EquipmentStack> OrderStackItems() {
            var res = new List<EquipmentStack>();

            var typesList = new List<string>();
            foreach (var item in _itemsOrder) {
                List<EquipmentStack> list;
                if (_storageEquipmentsByType.TryGetValue(item, out list)) {
                    res.AddRange(list);
                    typesList.Add(item);
                }
            }

            foreach (var key in _storageEquipmentsByType.Keys) {
                if (!typesList.Contains(key))
                    res.AddRange(_storageEquipmentsByType[key]);
            }

            return res;
        }

        private void StackStorageItems(List<IUpgradableItem> ModuleFullInfos) {
            _storageEquipmentsByType.Clear();

            // sorting from strong to lower
            ModuleFullInfos.Sort(this);

            foreach (var equipment in ModuleFullInfos) {
                string typeId = equipment.TypeId;

                List<EquipmentStack> equipmentList;
                if (!_storageEquipmentsByType.TryGetValue(typeId, out equipmentList)) {
                    equipmentList = new List<EquipmentStack>();
                    _storageEquipmentsByType.Add(typeId, equipmentList);
                }
                // if equipment equpped this place is fixed for this type of equipment so no need to add it anymore
                if ((equipment as IEquippableItem).May(x => x.IsEquipped)) {
                    _equippedItem = new EquipmentStack(equipment);
                    equipmentList.Add(_equippedItem);
                    continue;
                }

                // need to find a place for the equipment
                // we can merge the current equipment with the another one only if
                // the other one is not equipped and has the same rank and level
                var sameStackEquipment = equipmentList.Find(x => IsSuitableStack(x, equipment));
                if (sameStackEquipment != null) {
                    sameStackEquipment.Equipment.Add(equipment);
                } else // no suitable equipment exists so we need to create a new adjacent sequence
                    equipmentList.Add(new EquipmentStack(equipment));
            }
            _storageItems.Clear();
            _storageItems.AddRange(OrderStackItems());
        }

        /// <summary>
        /// A stack accepts an item only when rank and level match, the incoming item is not
        /// equipped and no member of the stack is equipped.
        /// </summary>
        private bool IsSuitableStack(EquipmentStack x, IUpgradableItem y) {
            return
                x.Rank == y.Rank &&
                x.Level == y.Level &&
                !(y as IEquippableItem).IsEquipped &&
                x.Equipment.Find(z => (z as IEquippableItem).May(eq => eq.IsEquipped)) == null;
        }

        private EquipmentStack WrapShopItem(IUpgradableItem item) {
            var stacks = _storageEquipmentsByType.GetSafe(item.TypeId);
            // Example: this type has storage stacks of 3 and 1 items, so the sum is 4, the
            // modifier is 3 and the shop entry reports 1 + 3 = 4 owned.
            var modifier = stacks.SumIt(x => x.InStorageCount) - 1;
            return new EquipmentStack(item, modifier);
        }

        /// <summary>
        /// Sorts by rank descending, then level descending, then upgrading items first, then
        /// old-balance items first; a null item compares equal. Example: x of rank 3 and y of rank
        /// 2 give 2.CompareTo(3) &lt; 0, so x sorts first. A true flag compares above false, which
        /// puts the flagged item ahead.
        /// </summary>
        public int Compare(IUpgradableItem x, IUpgradableItem y) {
            if (x == null || y == null)
                return 0;

            var diff = (y.Rank).CompareTo(x.Rank);
            if (diff == 0) {
                diff = (y.Level).CompareTo(x.Level);
            }
            if (diff == 0) {
                var xUpgrading = MenuContext.UpgradeController.IsUpgrading(x);
                diff = MenuContext.UpgradeController.IsUpgrading(y).CompareTo(xUpgrading);
            }

            var xEquipmentOldBalance = (x as AbstractFullInfo).May(info => string.Equals(info.BalanceName, BalanceNames.Old));
            var yEquipmentOldBalance = (y as AbstractFullInfo).May(info => string.Equals(info.BalanceName, BalanceNames.Old));

            if (diff == 0) {
                diff = yEquipmentOldBalance.CompareTo(xEquipmentOldBalance);
            }

            return diff;
        }

        public bool IsEmptyStorage() {
            return _storageItems.Count == 0;
        }
    }
}
