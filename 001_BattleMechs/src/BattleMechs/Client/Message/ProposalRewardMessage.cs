/*
 * Lists what an offer grants as protobuf fields 1 to 10: hard, soft, rp and premium amounts, a
 * mech by type and level or as a MechRewardMessage, and dronType with dronHardSummary and
 * dronRewardPeriod.
 */
using MessagePack;
using ProtoBuf;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message
{
    [ProtoContract]
    [XmlType("proposalRewardMessage")]
    [MessagePackObject(keyAsPropertyName: true)]
    public class ProposalRewardMessage
    {
        [ProtoMember(1)] public int hard;
        [ProtoMember(2)] public long soft;
        [ProtoMember(3)] public int rp;
        [ProtoMember(4)] public long premium;
        [ProtoMember(5)] public string mechType;
        [ProtoMember(6)] public int mechLevel;
        [ProtoMember(7)] public MechRewardMessage mechRewardMessage;
        [ProtoMember(8)] public string dronType;
        [ProtoMember(9)] public int dronHardSummary;
        [ProtoMember(10)] public int dronRewardPeriod;
    }
}
