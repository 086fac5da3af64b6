/*
 * Wraps an equipment offer item. When data is attached it builds an EquipmentFullInfo from the
 * message's type id, level and rank, and every property reads from that object rather than from
 * the message.
 */
using BattleMechs.Client.Message.Offer.Item;
using Game.Core;
using GameUI;

namespace Game.Offers
{
	public class EquipOfferItem :  OfferItem<OfferItemEquipMessage>
	{
		private EquipmentFullInfo _info;
		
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

		public override OfferItemType ItemType
		{
			get
			{
				return OfferItemType.Equip;
			}
		}

		protected override void AttachData()
		{
			_info = new EquipmentFullInfo(Data.typeId, Data.level, Data.rank);
		}

		protected override void DetachData()
		{
			// Properties are valid only while data is attached, because this clears the info they
			// all read.
			_info = null;
		}
	}
}
