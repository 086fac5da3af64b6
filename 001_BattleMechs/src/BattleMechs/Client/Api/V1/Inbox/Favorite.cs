/*
 * Protobuf message carrying a sequence of message id strings as field 1.
 */
using System.Collections.Generic;

using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Inbox
{
    [ProtoContract]
    public class Favorite
    {
        [ProtoMember(1)]
        public IEnumerable<string> MessagesIds { get; set; }
    }
}
