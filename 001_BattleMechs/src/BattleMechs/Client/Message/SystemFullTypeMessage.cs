/*
 * Adds no members to FullTypeMessage; it only gives the subclass its own XML type name and
 * serializer attributes.
 */
using System.Xml.Serialization;
using MessagePack;
using ProtoBuf;

namespace BattleMechs.Client.Message
{
    [ProtoContract]
    [XmlType(TypeName = "systemFullTypeMessage")]
    [MessagePackObject(true)]
    public class SystemFullTypeMessage : FullTypeMessage
    {
    }
}
