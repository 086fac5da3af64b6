/*
 * Reports an upgrade: item id and type, next level and rank, display level, upgrade time, start
 * time, skip cost and video ad state. It has XML and MessagePack mappings but no protobuf
 * contract.
 */
using System.Xml.Serialization;
using MessagePack;
using ProtoBuf;

namespace BattleMechs.Client.Message
{
    [ProtoContract]
    [XmlType("upgradeResponse")]
    [MessagePackObject(keyAsPropertyName: true)]
    public class UpgradeResponse
    {
        public UpgradeType type;
        public string itemId;

        public int nextLevel;
        public int displayLevel;

        public int upgradeTime;
        public long startTime;

        public int skipHardCost;

        public int nextRank;
        
        [XmlElement(ElementName = "videoAd")]
        public VideoAdStateMessage VideoAd;
    }
}
