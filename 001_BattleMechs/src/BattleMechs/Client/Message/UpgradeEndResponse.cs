/*
 * Adds current level, display level and rank, numbered 1 to 3 inside UpgradableBean's subtype
 * field 102.
 */
using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message
{
    [ProtoContract]
    [XmlRoot("upgradeEndResponse")]
    public class UpgradeEndResponse : UpgradableBean
    {
        [ProtoMember(1)]
        public int currentLevel;
        [ProtoMember(2)]
        public int displayLevel;
        [ProtoMember(3)]
        public int rank;
    }
}
