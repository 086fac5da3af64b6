/*
 * Adds an int value to the string id inherited from BeanWithId; XML writes it under the name
 * "value".
 */
using ProtoBuf;
using System.Xml.Serialization;
using MessagePack;

namespace BattleMechs.Client.Message
{
    [ProtoContract]
    [XmlType("idWithInt")]
    [MessagePackObject(true)]
    public class IdWithInt : BeanWithId
    {
        [ProtoMember(1)]
        [XmlElement("value")]
        public int Value;
    }
}
