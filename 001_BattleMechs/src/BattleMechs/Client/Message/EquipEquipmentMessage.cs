using System.Xml.Serialization;
using ProtoBuf;
using MessagePack;

namespace BattleMechs.Client.Message
{
    /// <summary>
    /// A request to place one equipment item into a numbered slot on a mech, sent through
    /// XmlSerializer or protobuf. EquipSystemMessage reuses the same three fields as protobuf
    /// subtype 100.
    /// </summary>
    [ProtoContract]
	[ProtoInclude(100, typeof(EquipSystemMessage))]
	[XmlRoot("equipEquipmentMessage")]
    public class EquipEquipmentMessage
    {
        [ProtoMember(1)]
		public string equipmentId;
		
		[ProtoMember(2)]
		public string mechId;
		
		[ProtoMember(3)]
		public int slotNumber;	// position of a mech equipment slot to equip this equipment

        public EquipEquipmentMessage()
        {
        }

        /// <summary>
        /// Copies the three arguments into the fields; the parameterless constructor is kept
        /// because XmlSerializer needs one.
        /// </summary>
        public EquipEquipmentMessage(string eqId, string mechId, int slotNumber) : this()
        {
            this.equipmentId = eqId;
            this.mechId = mechId;
            this.slotNumber = slotNumber;
        }
    }
}
