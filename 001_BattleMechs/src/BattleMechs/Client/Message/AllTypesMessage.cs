using System.Collections.Generic;
using System.Xml.Serialization;
using MessagePack;
using ProtoBuf;

namespace BattleMechs.Client.Message
{
    /// <summary>
    /// The garage's "types" block: every type, level and rank of the mechs, equipment and modules
    /// the server knows. The login hands them to ShopMechsService, EquipmentAdapter and
    /// ModulePrototypeService.
    /// </summary>
    [ProtoContract]
    [XmlType("allTypesMessage")]
    [MessagePackObject(true)]
    public class AllTypesMessage
    {
        [ProtoMember(1)]
        [XmlElement("mechTypes")]
        public List<MechFullTypeMessage> mechTypes;

        [ProtoMember(2)]
        [XmlElement("equipmentTypes")]
        public List<EquipmentFullTypeMessage> equipmentTypes;

        [ProtoMember(3)]
        [XmlElement("moduleProtos")]
        public Collection<ModuleProtoMessage> moduleProtos;
    }
}
