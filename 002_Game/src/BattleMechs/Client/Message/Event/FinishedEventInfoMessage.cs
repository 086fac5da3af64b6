using System;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message.Event
{
	[XmlTypeAttribute(TypeName = "finishedEventInfoMessage")]
	[Serializable]
	public class FinishedEventInfoMessage
	{
		public String id;
		public String name;
		public int eventPlace;
		public int scores;
		/// <summary>
		/// userPosition uses the place-range reward type, with fromPlace, toPlace and rewards.
		/// </summary>
		public EventRewardPlaceMessage userPosition;
	}
}
