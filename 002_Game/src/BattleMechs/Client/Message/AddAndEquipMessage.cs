/*
 * Names an item through the inherited id, together with the mech and slot to equip it into. The
 * XML root and type names are both addAndEquipMessage.
 */
using System;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message {
	[XmlTypeAttribute(TypeName = "addAndEquipMessage")]
	[XmlRootAttribute("addAndEquipMessage")]
	[Serializable]
	public class AddAndEquipMessage : BeanWithId {
		public string mechId;
		public int slotNumber;
		
		public AddAndEquipMessage() {}
		
		public AddAndEquipMessage(string id, string mechId, int slotNumber) : base(id) {
			this.mechId = mechId;
			this.slotNumber = slotNumber;
		}
	}
}
