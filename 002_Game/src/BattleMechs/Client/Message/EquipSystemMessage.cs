/*
 * Reuses the equipment message's fields for a system under the XML root equipSystemMessage; the
 * system id is stored in the inherited equipmentId.
 */
using System;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message
{
	[XmlRootAttribute("equipSystemMessage")]
	[Serializable]
	public class EquipSystemMessage : EquipEquipmentMessage
	{
		public EquipSystemMessage() {}
		
		public EquipSystemMessage(string systemId, string mechId, int slotNumber) : base(systemId, mechId, slotNumber) {}
	}
}
