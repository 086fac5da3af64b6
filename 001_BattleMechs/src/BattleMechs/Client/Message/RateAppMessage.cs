/*
 * Adds a text and a collection of rate strings, protobuf fields 1 and 2, to BeanWithId.
 */
using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message
{
    [ProtoContract]
    [XmlType("rateAppMessage")]
    public class RateAppMessage : BeanWithId
    {
        [ProtoMember(1)]
        public string text;
        [ProtoMember(2)]
        [XmlElement]
        public Collection<string> rates;
    }
}
