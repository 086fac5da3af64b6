/*
 * Adds nothing to the shared mech item fields, only XML and MessagePack metadata.
 */
using System.Xml.Serialization;
using MessagePack;

namespace BattleMechs.Client.Message
{
    [XmlType("playerModuleMessage")]
    [MessagePackObject(true)]
    public class PlayerModuleMessage : AbstractPlayerMechItemMessage
    {
    }
}
