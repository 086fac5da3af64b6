/*
 * Holds hard, soft and rp upgrade costs, upgrade time, level requirements, a fast-upgrade cost, a
 * next-rank flag, a balance name and rush variants of the time and fast cost. Equipment,
 * MechMessage and UpgradeEndResponse are registered as protobuf subtypes 100 to 102.
 */
using System.Xml.Serialization;
using MessagePack;
using ProtoBuf;

namespace BattleMechs.Client.Message
{
    [ProtoContract]
    [ProtoInclude(100, typeof(Equipment))]
    [ProtoInclude(101, typeof(MechMessage))]
    [ProtoInclude(102, typeof(UpgradeEndResponse))]
    [MessagePackObject(true)]
    public class UpgradableBean : BeanWithId
    {
        [ProtoMember(1)]
        public int hardUpgradeCost;
        [ProtoMember(2)]
        public int softUpgradeCost;
        [ProtoMember(3)]
        public int rpUpgradeCost;
        [ProtoMember(4)]
        public int upgradeTime;
        [ProtoMember(5)]
        public int minPlayerLevel;
        [ProtoMember(6)]
        public int minMechLevel;
        [ProtoMember(7)]
        public int hardFastUpgradeCost;
        [ProtoMember(8)]
        public bool nextUpgradeRank;
        /// <summary>
        /// The Key and XmlElement attributes give these capitalized fields lowerCamel names that
        /// match the other fields.
        /// </summary>
        [ProtoMember(9)]
        [Key("balanceName")]
        [XmlElement("balanceName")]
        public string BalanceName;
        [ProtoMember(10)]
        [Key("rushUpgradeTime")]
        [XmlElement("rushUpgradeTime")]
        public int RushUpgradeTime;
        [ProtoMember(11)]
        [Key("rushHardFastUpgradeCost")]
        [XmlElement("rushHardFastUpgradeCost")]
        public int RushHardFastUpgradeCost;
    }
}
