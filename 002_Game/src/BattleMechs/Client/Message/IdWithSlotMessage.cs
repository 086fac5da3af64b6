/*
 * Pairs an inherited id with a hangar slot number under the XML type name idWithSlotMessage.
 */
using System;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message
{
	[XmlTypeAttribute(TypeName = "idWithSlotMessage")]
	[Serializable]
	public class IdWithSlotMessage : BeanWithId {
		public int hangarSlotNumber;

		public IdWithSlotMessage() {
		}

		public IdWithSlotMessage(string id, int slot) : base(id) {
			this.hangarSlotNumber = slot;
		}
	}
}
