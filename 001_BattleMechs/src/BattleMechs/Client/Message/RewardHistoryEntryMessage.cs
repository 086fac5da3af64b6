/*
 * Reward list with a time stamp. Protobuf reaches it through the include tag 100 on
 * AllRewardMessage.
 */
using ProtoBuf;
using System.Xml.Serialization;
using MessagePack;
namespace BattleMechs.Client.Message
{
	[ProtoContract]
	[XmlType("rewardHistoryEntryMessage")]
	public class RewardHistoryEntryMessage : AllRewardMessage 
	{
		[ProtoMember(1)]
		public long time;
	}
}
