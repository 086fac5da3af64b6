/*
 * Request to buy one offer by its id, with its analytics under protobuf tag 2.
 */
using ProtoBuf;
using System.Xml.Serialization;
using BattleMechs.Client.Message.Offer;
namespace BattleMechs.Client.Message.Offer
{
	[ProtoContract]
	[XmlType("offerBuyMessage")]
	public class OfferBuyMessage : AbstractMessage
	{
		[ProtoMember(1)]
		public string id;
		
		[ProtoMember(2)]
		public OfferAnalytics analytics;
	}
}
