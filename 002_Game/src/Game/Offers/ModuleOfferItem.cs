/*
 * Offer item for a module, wrapping an equip message: AttachData builds a ModuleFullInfo from its
 * type id, level and rank, the name, level and type id getters read from it, and DetachData clears
 * it, so the getters need data attached.
 */
using BattleMechs.Client.Message.Offer.Item;

namespace Game.Offers
{
    public class ModuleOfferItem : OfferItem<OfferItemEquipMessage>
    {
        public ModuleOfferItem()
        {
        }

        public string Name
        {
            get { return _info.Name; }
        }

        public int Level
        {
            get { return _info.Level; }
        }

        public string TypeId
        {
            get { return _info.TypeId; }
        }

        protected override void AttachData()
        {
            _info = new ModuleFullInfo(Data.typeId, Data.level, Data.rank);
        }

        protected override void DetachData()
        {
            _info = null;
        }

        public override OfferItemType ItemType
        {
            get { return OfferItemType.Module; }
        }

        private ModuleFullInfo _info;
    }
}
