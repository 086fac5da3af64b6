/*
 * Repair message for the given id and a RepairType. Its XmlType and XmlRoot both name it
 * repairMessage, so the element name is the same whether it is the root or nested.
 */
using System.Xml.Serialization;
using ProtoBuf;


namespace BattleMechs.Client.Message
{
	[ProtoContract, XmlType("repairMessage"), XmlRoot("repairMessage")]
	public class RepairMessage : BeanWithId {

		[ProtoMember(1)]
		public RepairType type;

		public RepairMessage() {
		
		}

		public RepairMessage(string id, RepairType type):base(id) {
			this.type = type;
		}
	}
}
