/*
 * Asks to put an equipment item into a numbered slot of a mech, using the XML root
 * equipEquipmentMessage.
 */
using System;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message
{
	[XmlRootAttribute("equipEquipmentMessage")]
	[Serializable]
	public class EquipEquipmentMessage {
		public string equipmentId;
		public string mechId;
		public int slotNumber;
		
		public EquipEquipmentMessage() {}
		
		/// <summary>
		/// ": this()" first runs the empty constructor, which sets nothing, and then the three
		/// fields are assigned.
		/// </summary>
		public EquipEquipmentMessage(string eqId, string mechId, int slotNumber) : this() {
			this.equipmentId = eqId;
			this.mechId = mechId;
			this.slotNumber = slotNumber;
		}
	}
}
