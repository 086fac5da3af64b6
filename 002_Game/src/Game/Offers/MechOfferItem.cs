/*
 * Offer item for a mech: AttachData turns the mech message into a MechFullInfo and a slot-keyed
 * map of equipment items, the getters read from those, and DetachData drops both, so every getter
 * needs data attached first.
 */
using System.Collections.Generic;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Offer.Item;

namespace Game.Offers
{
    public class MechOfferItem : OfferItem<OfferItemMechMessage>
    {
        public MechOfferItem()
        {
        }

        public string Name
        {
            get { return _info.Name; }
        }

        public string Description
        {
            get { return _info.Description; }
        }

        public int DisplayLevel
        {
            get { return _info.DisplayLevel; }
        }

        public int Level
        {
            get { return _info.Level; }
        }

        public string TypeId
        {
            get { return _info.TypeId; }
        }

        public int Rank
        {
            get { return _info.Rank; }
        }

        public string SkinId
        {
            get { return _info.SkinId; }
        }

        public Dictionary<int, EquipOfferItem> Equips
        {
            // Returns a copy, so callers cannot change the item's own slot map.
            get { return new Dictionary<int, EquipOfferItem>(_equips); }
        }

        public override OfferItemType ItemType
        {
            get { return OfferItemType.Mech; }
        }

        protected override void AttachData()
        {
            _info = new MechFullInfo(Data.typeId, Data.level, Data.rank, Data.skinId);

            _equips = new Dictionary<int, EquipOfferItem>();
            // A null equips list leaves an empty map rather than null.
            List<OfferItemMechMessage.Equip> equips = Data.equips;
            if (equips != null)
            {
                foreach (var equip in equips)
                {
                    // Dictionary.Add throws if two equips share a slot number; each equip message
                    // is wrapped in its own EquipOfferItem.
                    _equips.Add(equip.slot, new EquipOfferItem {Data = equip.equip});
                }
            }
        }

        protected override void DetachData()
        {
            _equips = null;
            _info = null;
        }

        private Dictionary<int, EquipOfferItem> _equips;
        private MechFullInfo _info;
    }
}
