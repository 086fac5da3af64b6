/*
 * Extends the reward list with chest progress and prices. Protobuf-net writes the subclass tags
 * 1–5 in their own nested message, so they do not clash with the base tag 1.
 */
using ProtoBuf;
using System.Xml.Serialization;
using MessagePack;
namespace BattleMechs.Client.Message
{
	[ProtoContract]
	[XmlType("chestSettingsMessage")]
	public class ChestSettingsMessage : AllRewardMessage
	{
		[ProtoMember(1)]
		public string id;
		
		[ProtoMember(2)]
		public int progressLimit;
		
		[ProtoMember(3)]
		public int progressCurrent;
		
		[ProtoMember(4)]
		public int goldChests;
		
		[ProtoMember(5)]
		public long festivalChestPrice;
	}
}
