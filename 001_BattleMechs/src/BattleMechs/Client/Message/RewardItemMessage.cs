/*
 * Extends ProposalItemInfoMessage with deltas for soft, hard, rp, premium, festival and royal
 * tokens, a chest id, a position in pack, a value, and shard and buff amounts.
 */
using MessagePack;
using ProtoBuf;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message
{
    [ProtoContract]
    [XmlType("rewardItemMessage")]
    [MessagePackObject(keyAsPropertyName: true)]
    public class RewardItemMessage : ProposalItemInfoMessage
    {
        /// <summary>
        /// Numbers restart at 1 because this class is encoded inside the base's field 100; for
        /// example, deltaSoft and itemType both use 1 without clashing.
        /// </summary>
        [ProtoMember(1)] public long deltaSoft;
        [ProtoMember(2)] public int deltaHard;
        [ProtoMember(3)] public int deltaRp;
        [ProtoMember(4)] public long premiumDelta;
        [ProtoMember(5)] public string chestId;
        [ProtoMember(6)] public int numberInPack;
        [ProtoMember(7)] public int value;
        [ProtoMember(8)] public int deltaFestival;

        [XmlElement("shards")]
        [ProtoMember(9)]
        public IdWithLong Shards;

        [XmlElement("deltaRoyalTokens")]
        [ProtoMember(10)] 
        public int DeltaRoyalTokens;

        [XmlElement("buffs")]
        [ProtoMember(11)] 
        public IdWithLong Buffs;
    }
}
