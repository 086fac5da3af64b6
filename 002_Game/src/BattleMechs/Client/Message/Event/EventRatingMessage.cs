/*
 * Groups rating places into top, neighbours and friends lists. Each list is written in XML as
 * repeated elements and in protobuf under tags 1 to 3.
 */
using System;
using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message
{
	[XmlTypeAttribute(TypeName = "eventRatingMessage")]
	[Serializable]
	[ProtoContract]
	public class EventRatingMessage
	{
        [ProtoMember(1)]
        [XmlElement]
		public Collection<RatingPlaceMessage> top;
        [ProtoMember(2)]
        [XmlElement]
		public Collection<RatingPlaceMessage> neighbours;
		[ProtoMember(3)]
		[XmlElement]
        public Collection<RatingPlaceMessage> friends;
    }
}
