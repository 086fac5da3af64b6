/*
 * Marks offers and popups as read. Offers go through the nested OfferData type as an id plus
 * analytics, while popups are listed by id string only.
 */
using ProtoBuf;
using System.Xml.Serialization;
using System.Collections.Generic;
namespace BattleMechs.Client.Message.Offer
{
	[ProtoContract]
	[XmlType("offerMarkAsReadMessage")]
	public class OfferMarkAsReadMessage
	{
		[XmlElement]
		[ProtoMember(1)]
		public List<OfferMarkAsReadMessage.OfferData> offers;
		[XmlElement]
		[ProtoMember(2)]
		public List<string> popups;
		[ProtoContract]
		[XmlType("offerData")]
		public class OfferData 
		{
			[ProtoMember(1)]
			public string id;
			
			[ProtoMember(2)]
			public OfferAnalytics analytics;
		}
	}
}
