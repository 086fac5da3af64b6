/*
 * Basic mech type data: max health, soft and exp multipliers and slot-keyed default equipments.
 * Unlike MechFullTypeMessage, its defaultEquipments also goes through protobuf, as tag 4.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using ProtoBuf;


namespace BattleMechs.Client.Message
{
	[ProtoContract]
    [XmlType("mechTypeMessage")]
	public class MechTypeMessage : TypeMessage {

		[ProtoMember(1)]
		public int maxHealthPoints;
		[ProtoMember(2)]
		public double softMultiplier;
		[ProtoMember(3)]
		public double expMultiplier;
		[ProtoMember(4)]
        [XmlArray("defaultEquipments"), XmlArrayItem("entry")]
        public List<SlotsKeyValuePair> defaultEquipments;
	}
}
