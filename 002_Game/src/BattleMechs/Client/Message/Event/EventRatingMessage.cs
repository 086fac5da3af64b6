using System;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message.Event
{
	[XmlTypeAttribute(TypeName = "eventRatingMessage")]
	[Serializable]
	public class EventRatingMessage
	{
        [XmlElement]
		public Collection<RatingPlaceMessage> top;
        [XmlElement]
		public Collection<RatingPlaceMessage> neighbours;
		[XmlElement]
        public Collection<RatingPlaceMessage> friends;
    }

	/// <summary>
	/// This type name is capitalised, unlike the others; XML names are case-sensitive.
	/// </summary>
	[XmlTypeAttribute(TypeName = "RatingPlaceMessage")]
	[Serializable]
	public class RatingPlaceMessage
	{
		public int place;
		public int scores;
		/// <summary>
		/// Each player is a Friend, carrying identity, playerId and name.
		/// </summary>
		public Friend player;
    }
}
