/*
 * Real-money price with two SKU strings, plus a nested virtual price written as the virtualPrice
 * element.
 */
using MessagePack;
using System.Xml.Serialization;
namespace BattleMechs.Client.Message.Offer.Price
{
	[MessagePackObject(true)]
	[XmlType("offerPriceRealMessage")]
	public class OfferPriceRealMessage 
	{
		public string realSKU;
		public string fakeSKU;
		[XmlElement(ElementName="virtualPrice")]
		public OfferPriceVirtualMessage VirtualPrice;
	}
}
