/*
 * Reward mech entry with the same four fields as the equipment entry. It is mapped only for XML.
 */
using System.Xml.Serialization;
namespace BattleMechs.Client.Message.Offer.Reward
{
	[XmlType("offerRewardItemMechMessage")]
	public class OfferRewardItemMechMessage 
	{
		public string id;
		public string typeId;
		public int level;
		public int rank;
	}
}
