/*
 * Adds a list of id-with-string parameters, written as repeated XML elements.
 */
using ProtoBuf;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message
{
    [ProtoContract]
    [XmlType("idWithParams")]
    public class IdWithParams : BeanWithId
    {
        [ProtoMember(1)]
        [XmlElement]
        public Collection<IdWithString> parameters;
    }
}
