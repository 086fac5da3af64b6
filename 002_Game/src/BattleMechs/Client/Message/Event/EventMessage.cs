/*
 * Describes one event: its id and name, start, end and remaining time as longs, and reward bands
 * by place. Protobuf tags 1 to 6 fix the wire layout.
 */
using System;
using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message
{
	[XmlTypeAttribute(TypeName = "eventMessage")]
	[Serializable]
	[ProtoContract]
	public class EventMessage
	{
		[ProtoMember(1)]
		public String id;
		[ProtoMember(2)]
		public String name;
		[ProtoMember(3)]
		public long startTime;
		[ProtoMember(4)]
		public long endTime;
		[ProtoMember(5)]
		public long timeToEnd;
		[ProtoMember(6)]
		[XmlElement]
		public Collection<EventRewardPlaceMessage> rewards;
	}
}
