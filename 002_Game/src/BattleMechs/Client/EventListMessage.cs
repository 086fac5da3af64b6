using System;
using System.Xml.Serialization;

namespace BattleMechs.Client
{
	[XmlTypeAttribute(TypeName = "eventListMessage")]
	[Serializable]
	public class EventListMessage
	{
		/// <summary>
		/// With XmlElement, the items repeat flat under the field name, with no wrapper element.
		/// </summary>
		[XmlElement]
		public Collection<Message.Event.EventMessage> events;
		[XmlElement]
		public Collection<Message.Event.FinishedEventInfoMessage> finishedEventInfos;
	}
}
