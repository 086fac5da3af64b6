/*
 * Compact view of one mech: slot, equipment ids with types, skin and preset index. PresetIndex is
 * tag 4 with IsRequired false, so protobuf-net omits it when it is 0.
 */
using BattleMechs.Client.Message;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message
{
	[ProtoContract]
    [XmlType("mechViewMessage")]
	public class MechViewMessage : IdWithType {
		[ProtoMember(1)]
		public int slot;
		[ProtoMember(2)]
		[XmlElement]
		public Collection<IdWithType> equipments;
		[ProtoMember(3)]
		public string skin;

		[ProtoMember(4, IsRequired = false)]
		[XmlElement(ElementName="presetIndex")]
		public int PresetIndex;
	}
}
