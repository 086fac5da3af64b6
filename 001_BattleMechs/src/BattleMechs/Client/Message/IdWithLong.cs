/*
 * Adds one long, protobuf field 1, to BeanWithId; these messages use it for festival money,
 * shards, buffs and a chest price.
 */
using System.Xml.Serialization;
using MessagePack;
using ProtoBuf;

namespace BattleMechs.Client.Message
{
    [ProtoContract]
    [XmlType("idWithLong")]
    [MessagePackObject(keyAsPropertyName: true)]
    public class IdWithLong : BeanWithId
    {
        [ProtoMember(1)]
        public long value;
    }
}
