/*
 * Analytics data attached to an offer action. feedPosition is nullable, so a missing position
 * stays null and is not read as zero.
 */
using ProtoBuf;
using System.Xml.Serialization;
namespace BattleMechs.Client.Message.Offer
{
	[ProtoContract]
	[XmlType("offerAnalytics")]
	public class OfferAnalytics
	{
		[ProtoMember(1)]
		public string source;
		[ProtoMember(2)]
		public int discount;
		[ProtoMember(3)]
		public string popupId;
		[ProtoMember(4)]
		public int? feedPosition;
		[ProtoMember(5)]
		public long eventTime;
	}
}
