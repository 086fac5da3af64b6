/*
 * Virtual price given as a currency and a count. countOld is nullable, so when it is unset it
 * stays null and is not read as zero.
 */
using MessagePack;
using ProtoBuf;
using System.Xml.Serialization;
namespace BattleMechs.Client.Message.Offer.Price
{
	[MessagePackObject(true)]
	[ProtoContract]
	[XmlType("offerPriceVirtualMessage")]
	public class OfferPriceVirtualMessage
	{
		[ProtoMember(1)]
		public string currency;
		
		[ProtoMember(2)]
		public long count;
		
		[ProtoMember(3)]
		public long? countOld;
	}
}
