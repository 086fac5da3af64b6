/*
 * Reward item that holds a mech entry, an equipment entry and a modules entry. The modules entry
 * reuses the equipment type.
 */
using System.Xml.Serialization;
namespace BattleMechs.Client.Message.Offer.Reward
{
	[XmlType("offerRewardItemMessage")]
	public class OfferRewardItemMessage 
	{
		public OfferRewardItemMechMessage mech;
		public OfferRewardItemEquipMessage equip;
		[XmlElement("modules")]
		public OfferRewardItemEquipMessage Modules;
	}
}
