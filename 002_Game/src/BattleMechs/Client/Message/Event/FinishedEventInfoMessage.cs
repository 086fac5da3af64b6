/*
 * Result of a finished event: its id and name, the player's place and scores, and the reward band
 * for that place, under protobuf tags 1 to 5.
 */
using System;
using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message
{
	[XmlTypeAttribute(TypeName = "finishedEventInfoMessage")]
	[Serializable]
	[ProtoContract]
	public class FinishedEventInfoMessage
	{
		[ProtoMember(1)]
		public String id;
		[ProtoMember(2)]
		public String name;
		[ProtoMember(3)]
		public int eventPlace;
		[ProtoMember(4)]
		public int scores;
		[ProtoMember(5)]
		public EventRewardPlaceMessage userPosition;
	}
}
