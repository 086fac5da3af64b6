/*
 * Adds an item id, hard, soft and rp prices, a minimum player level and an in-shop flag to
 * BeanWithId as protobuf fields 1 to 6; MessagePack keys them by field name.
 */
using MessagePack;
using ProtoBuf;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message
{
    [ProtoContract]
    [XmlType(TypeName = "skinTypeMessage")]
    [MessagePackObject(keyAsPropertyName: true)]
    public class SkinTypeMessage : BeanWithId
    {
        [ProtoMember(1)] public string itemId;
        [ProtoMember(2)] public int hardPrice;
        [ProtoMember(3)] public int softPrice;
        [ProtoMember(4)] public int rpPrice;
        [ProtoMember(5)] public int minPlayerLevel;
        [ProtoMember(6)]
        public bool inShop;
    }
}
