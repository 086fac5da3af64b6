using System;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message.Event
{
    [XmlTypeAttribute(TypeName = "eventRewardMessage")]
	[Serializable]
	public class EventRewardMessage
	{
		/// <summary>
		/// EventRewardType lists string constants for this field; == on strings is case-sensitive.
		/// </summary>
		public String rewardType;
		public int soft;
		public int hard;
		public int exp;
		public String type;
		public int level;
        public int maxCount;
    }

	public class EventRewardType
	{
		public const String CURRENCY= "CURRENCY";
		public const String EQUIPMENT = "EQUIPMENT";
		public const String MECH = "MECH";
	}
}
