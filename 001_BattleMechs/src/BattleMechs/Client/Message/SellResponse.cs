using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message
{
    /// <summary>
    /// The item a sale concerns (IdWithType's ProtoInclude 101). No caller reads more than
    /// IdWithType's members.
    /// </summary>
    [ProtoContract]
    [XmlType("sellResponse")]
    public class SellResponse : IdWithType
    {
    }
}
