using System;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message.Event
{
	/// <summary>
	/// The class is named EventRewardPlaceMessage, but the XML type name says Position.
	/// </summary>
	[XmlTypeAttribute(TypeName = "eventRewardPositionMessage")]
	[Serializable]
	public class EventRewardPlaceMessage
	{
		public int fromPlace;
		public int toPlace;
		[XmlElement]
		public Collection<EventRewardMessage> rewards;
	}
}
