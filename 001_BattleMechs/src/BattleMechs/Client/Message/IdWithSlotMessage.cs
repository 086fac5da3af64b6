using System;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message
{
	/// <summary>
	/// An id plus a preset index and a hangar slot number. It has XML mapping only, with no
	/// protobuf or MessagePack attributes.
	/// </summary>
	[XmlType("idWithSlotMessage")]
    public class IdWithSlotMessage : BeanWithId
    {
        [XmlElement(ElementName = "presetIndex")]
        public int PresetIndex;

        public int hangarSlotNumber;

        public IdWithSlotMessage()
        {
        }

        /// <summary>
        /// Sets only the slot; PresetIndex keeps its default of 0, so this targets the first
        /// preset.
        /// </summary>
        [Obsolete]
        public IdWithSlotMessage(string id, int slot) : base(id)
        {
            hangarSlotNumber = slot;
        }

        /// <summary>
        /// Passes the id to BeanWithId and stores the preset and slot indexes as given.
        /// </summary>
        public IdWithSlotMessage(string id, int presetIndex, int slotIndex) : base(id)
        {
            PresetIndex = presetIndex;
            hangarSlotNumber = slotIndex;
        }
    }
}
