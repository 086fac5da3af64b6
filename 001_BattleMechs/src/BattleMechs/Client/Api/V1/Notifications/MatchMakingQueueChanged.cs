/*
 * Protobuf notification that reports the matchmaking queue's current size along with an id.
 */
using System;
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Notifications
{
    [ProtoContract]
    public class MatchMakingQueueChanged : INotification
    {
        /// <summary>
        /// Tag numbers fix the wire format, so renumbering breaks already-serialized messages.
        /// </summary>
        [ProtoMember(1)]
        public int QueueSize { get; set; }
        [ProtoMember(2)]
        public String ResponsibleId { get; set; }
    }
}
