/*
 * One strip entry that groups items of equal rank and level, starting with the item passed in and
 * growing as the stacker adds more. A shop entry holds only its shop item, but InStorageCount adds
 * a modifier to the list size so it can report the copies already owned. Visible, ScaleFactor and
 * AlphaFactor are mutable display settings.
 */
using System.Collections.Generic;

using Solvovel.App.Utils.Extensions;

namespace MVCS.View.EquipmentStrip.Model {
    public class EquipmentStack {
        public readonly int Rank;
        public readonly int Level;
        public readonly List<IUpgradableItem> Equipment;
        private readonly int _countModifier;

        public bool Visible = true;
        public float ScaleFactor = 1f;
        public float AlphaFactor = 1f;

        public EquipmentStack(IUpgradableItem equipItem, int countModifier = 0) {
            Rank = equipItem.Rank;
            Level = equipItem.Level;
            Equipment = new List<IUpgradableItem> { equipItem };
            _countModifier = countModifier;
        }

        public IUpgradableItem First {
            get { return Equipment.GetSafe(0); }
        }

        public int InStorageCount {
            // Example: one shop item with modifier 3 reports 4.
            get { return Equipment.Count + _countModifier; }
        }
    }
}
