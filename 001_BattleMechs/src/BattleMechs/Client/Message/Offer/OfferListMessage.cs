/*
 * Offers and popups sent together under protobuf tags 1 and 2. With XmlElement, each entry of
 * either list appears in XML as a repeated element.
 */
using MessagePack;
using ProtoBuf;
using System.Xml.Serialization;
using BattleMechs.Client.Message.Offer.Price;
using System.Collections.Generic;
using BattleMechs.Client.Message.Offer;
namespace BattleMechs.Client.Message.Offer
{
	[MessagePackObject(true)]
	[ProtoContract]
	[XmlType("offerListMessage")]
	public class OfferListMessage
	{
		[ProtoMember(1)]
		[XmlElement]
		public List<OfferMessage> offers;
		
		[ProtoMember(2)]
		[XmlElement]
		public List<BattleMechs.Client.Message.Popup.PopupMessage> popups;
	}
}
