/*
 * Price holder that keeps the real-money part and the virtual-currency part as separate fields,
 * under protobuf tags 1 and 2.
 */
using MessagePack;
using ProtoBuf;
using System.Xml.Serialization;
using BattleMechs.Client.Message.Offer.Price;
namespace BattleMechs.Client.Message.Offer.Price
{
	[MessagePackObject(true)]
	[ProtoContract]
	[XmlType("offerPriceMessage")]
	public class OfferPriceMessage
	{
		[ProtoMember(1)]
		public OfferPriceRealMessage realPrice;
		
		[ProtoMember(2)]
		public OfferPriceVirtualMessage virtualPrice;
	}
}
