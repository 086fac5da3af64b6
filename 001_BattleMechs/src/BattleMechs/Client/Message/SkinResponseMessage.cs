/*
 * Adds a skin string and a collection of acquired skin strings, protobuf fields 1 and 2, to
 * BeanWithId.
 */
using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message
{
    [ProtoContract]
    [XmlType("skinResponseMessage")]
    public class SkinResponseMessage : BeanWithId
    {
        [ProtoMember(1)] public string skin;
        [ProtoMember(2)]
        [XmlElement]
        public Collection<string> acquiredSkins;
    }
}
