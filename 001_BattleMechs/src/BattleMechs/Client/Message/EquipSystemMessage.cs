using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message
{
    /// <summary>
    /// Carries the same three fields as EquipEquipmentMessage under its own XML root. Protobuf
    /// encodes it as the base's subtype with tag 100.
    /// </summary>
    [ProtoContract]
	[XmlRoot("equipSystemMessage")]
    public class EquipSystemMessage : EquipEquipmentMessage
    {
        public EquipSystemMessage()
        {
        }

        public EquipSystemMessage(string systemId, string mechId, int slotNumber) : base(systemId, mechId, slotNumber) { }
    }
}
