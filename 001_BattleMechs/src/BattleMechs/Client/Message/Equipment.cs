using System.Xml.Serialization;
using ProtoBuf;
using BattleMechs.Client.Message.Premium;
using MessagePack;

namespace BattleMechs.Client.Message
{
    /// <summary>
    /// Adds no fields; it gives AbstractPlayerMechItemMessage data the XML name "equipment" and a
    /// MessagePack contract.
    /// </summary>
    [XmlType("equipment")]
    [MessagePack.MessagePackObject(true)]
    public class Equipment : AbstractPlayerMechItemMessage
    {
    }
}
