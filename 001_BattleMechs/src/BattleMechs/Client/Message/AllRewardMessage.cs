/*
 * Holds a list of reward items. The ProtoInclude tags 100 and 101 let protobuf decode a payload as
 * either subclass.
 */
using ProtoBuf;
using System.Xml.Serialization;
using MessagePack;
namespace BattleMechs.Client.Message
{
	[ProtoContract]
	[ProtoInclude(100, typeof(RewardHistoryEntryMessage))]
	[ProtoInclude(101, typeof(ChestSettingsMessage))]
	[XmlType("allRewardMessage")]
	public class AllRewardMessage 
	{
		[ProtoMember(1), XmlElement]
		public Collection<RewardItemMessage> items;
	}
}
