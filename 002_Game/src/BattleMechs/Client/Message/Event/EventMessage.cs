using System;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message.Event
{
	[XmlTypeAttribute(TypeName = "eventMessage")]
	[Serializable]
	public class EventMessage
	{
		public String id;
		public String name;
		public long startTime;
		public long endTime;
		/// <summary>
		/// Sent separately from endTime; nothing here derives one from the other.
		/// </summary>
		public long timeToEnd;
		[XmlElement]
		public Collection<EventRewardPlaceMessage> rewards;
	}
}
