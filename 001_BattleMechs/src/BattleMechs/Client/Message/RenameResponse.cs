/*
 * Carries a collection of RenameError entries as protobuf field 1 and as errors XML elements.
 */
using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message
{
    [ProtoContract]
    [XmlType("renameResponse")]
    public class RenameResponse : AbstractMessage
    {
        [ProtoMember(1)]
        [XmlElement]
        public Collection<RenameError> errors;
    }
}
