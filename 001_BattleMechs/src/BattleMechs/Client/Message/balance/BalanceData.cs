/*
 * Balance tables for mechs, equips and modules. MessagePack keys them by member name (Mechs),
 * while XML uses the lower-camel element name (mechs).
 */
using System.Collections.Generic;
using MessagePack;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message.balance
{
    [XmlType("balanceData")]
    [MessagePackObject(true)]
    public class BalanceData
    {
        [XmlElement("mechs")]
        public List<MechBalance> Mechs;
        [XmlElement("equips")]
        public List<EquipBalance> Equips;
        [XmlElement("modules")]
        public List<ModuleBalance> Modules;
    }
}
