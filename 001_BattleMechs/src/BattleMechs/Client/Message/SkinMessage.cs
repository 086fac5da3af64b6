/*
 * Adds a skin string and an activate flag, protobuf fields 1 and 2, to BeanWithId.
 */
using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message
{
    [ProtoContract]
    [XmlType("skinMessage")]
    public class SkinMessage : BeanWithId
    {
        [ProtoMember(1)] public string skin;
        [ProtoMember(2)] public bool activate;
    }
}
