/*
 * Ties a band of places, fromPlace to toPlace, to the rewards given there. Its XML type name is
 * eventRewardPositionMessage, not the class name.
 */
using System;
using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message
{
	[XmlTypeAttribute(TypeName = "eventRewardPositionMessage")]
	[Serializable]
	[ProtoContract]
	public class EventRewardPlaceMessage
	{
		[ProtoMember(1)]
		public int fromPlace;
		[ProtoMember(2)]
		public int toPlace;
		[ProtoMember(3)]
		[XmlElement]
		public Collection<EventRewardMessage> rewards;
	}
}
