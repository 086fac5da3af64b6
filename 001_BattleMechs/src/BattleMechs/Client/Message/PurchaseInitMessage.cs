/*
 * Request to start a purchase. It carries the SKU and quantity, the price and currency as strings,
 * the receiver, battle and offer ids, and the store. It is mapped only for XML.
 */
using System.Xml.Serialization;
using BattleMechs.Client.Message.Offer;
namespace BattleMechs.Client.Message
{
	[XmlType("purchaseInitMessage")]
	public class PurchaseInitMessage : AbstractMessage
	{
		public string sku;
		public int quantity;
		public string price;
		public string currency;
		public string receiverId;
		public string battleId;
		[XmlElement(ElementName="offerId")]
		public string OfferId;
		[XmlElement(ElementName="store")]
		public Store Store;
	}
}
