/*
 * Bundles the current events with the results of finished events. [XmlElement] writes each list's
 * items as repeated elements without a wrapper, and tags 1 and 2 fix their protobuf fields.
 */
using System;
using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message
{
	[XmlTypeAttribute(TypeName = "eventListMessage")]
	[Serializable]
	[ProtoContract]
	public class EventListMessage
	{
		[ProtoMember(1)]
		[XmlElement]
		public Collection<EventMessage> events;
		[ProtoMember(2)]
		[XmlElement]
		public Collection<FinishedEventInfoMessage> finishedEventInfos;
	}
}
