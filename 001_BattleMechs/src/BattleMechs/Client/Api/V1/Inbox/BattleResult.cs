/*
 * Protobuf record of one finished battle: id, map, outcome, finish time, three integer rewards and
 * a score, keyed by field numbers 1 to 8.
 */
using System;

using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Inbox
{
    [ProtoContract]
    public class BattleResult
    {
        [ProtoMember(1)]
        public string BattleId { get; set; }

        [ProtoMember(2)]
        public string Map { get; set; }

        /// <summary>
        /// A BattleResult whose Result is never set holds Unknown.
        /// </summary>
        [ProtoMember(3)]
        public Result Result { get; set; }

        [ProtoMember(4)]
        public DateTime FinishedAt { get; set; }

        [ProtoMember(5)]
        public int SoftReward { get; set; }

        [ProtoMember(6)]
        public int HardReward { get; set; }

        [ProtoMember(7)]
        public int ExpReward { get; set; }

        [ProtoMember(8)]
        public int Score { get; set; }
    }
}
