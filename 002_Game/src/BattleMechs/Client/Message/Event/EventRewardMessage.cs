/*
 * Describes one reward as a reward-type string, soft, hard and experience amounts, an item type
 * and level, and a maximum count, under protobuf tags 1 to 7. It also defines string constants for
 * reward kinds.
 */
using System;
using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message
{
	[XmlTypeAttribute(TypeName = "eventRewardMessage")]
	[Serializable]
	[ProtoContract]
	public class EventRewardMessage
	{
		[ProtoMember(1)]
		public String rewardType;
		[ProtoMember(2)]
		public int soft;
		[ProtoMember(3)]
		public int hard;
		[ProtoMember(4)]
		public int exp;
		[ProtoMember(5)]
		public String type;
		[ProtoMember(6)]
		public int level;
        [ProtoMember(7)]
        public int maxCount;
    }

	/// <summary>
	/// Const values are copied into calling code at compile time, so changing one needs those
	/// callers rebuilt.
	/// </summary>
	public class EventRewardType
	{
		public const String CURRENCY= "CURRENCY";
		public const String EQUIPMENT = "EQUIPMENT";
		public const String MECH = "MECH";
	}
}
