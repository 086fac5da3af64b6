/*
 * Protobuf command carrying message id strings as field 1, the same shape as Favorite.
 */
using System.Collections.Generic;

using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Inbox
{
    [ProtoContract]
    public class MarkAsFavoriteCommand
    {
        [ProtoMember(1)]
        public IEnumerable<string> MessagesIds { get; set; }
    }
}
