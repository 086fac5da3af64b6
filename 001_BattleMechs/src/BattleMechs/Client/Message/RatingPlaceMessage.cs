/*
 * One rating table row: place, scores and the player as a Friend, using protobuf tags 1 to 3.
 */
using System.Xml.Serialization;
using ProtoBuf;


namespace BattleMechs.Client.Message
{
	[ProtoContract]
    [XmlType("RatingPlaceMessage")]
	public class RatingPlaceMessage {
		[ProtoMember(1)]
		public int place;
        [ProtoMember(2)]
		public int scores;
        [ProtoMember(3)]
		public Friend player;
	}
}
