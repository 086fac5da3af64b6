/*
 * Records one completed upgrade: its kind, the item type and id, and the level and rank. Protobuf
 * tags 1–5 fix the wire layout, so they must not be renumbered.
 */
using System.Xml.Serialization;
using ProtoBuf;
using MessagePack;
using BattleMechs.Client.Message.DataTypes;

namespace BattleMechs.Client.Message
{
    [ProtoContract]
    [XmlType("doneUpgrade")]
    [MessagePack.MessagePackObject(true)]
    public class DoneUpgrade
    {
        [ProtoMember(1)]
		public UpgradeType type;
		
		[ProtoMember(2)]
		public string itemType;
		
		[ProtoMember(3)]
		public string itemId;
		
		[ProtoMember(4)]
		public int level;
		
		[ProtoMember(5)]
		public int rank;
    }
}
