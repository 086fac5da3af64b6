/*
 * Localized price entry. The price is held as a string, alongside its currency and its display
 * text.
 */
using MessagePack;
using ProtoBuf;
using System.Xml.Serialization;
using BattleMechs.Client.Message.Offer.Price;
namespace BattleMechs.Client.Message
{
	[MessagePackObject(true)]
	[ProtoContract]
	[XmlType("priceInfoMessage")]
	public class PriceInfoMessage
	{
		[ProtoMember(1)]
		public string currency;
		
		[ProtoMember(2)]
		public string price;
		
		[ProtoMember(3)]
		public string priceText;
	}
}
