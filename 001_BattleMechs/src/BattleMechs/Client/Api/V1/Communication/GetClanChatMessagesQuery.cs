/*
 * Protobuf contract for a clan chat message query whose filters are all optional, so a caller sets
 * only the bounds it needs.
 */
using BattleMechs.Common;
using BattleMechs.Common.V1;
using BattleMechs.Common.V1.Communication;
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Communication
{
    [ProtoContract]
    public class GetClanChatMessagesQuery
    {
        /// <summary>
        /// Each member is matched on the wire by its tag number, not by its name.
        /// </summary>
        [ProtoMember(1, IsRequired = false)]
        public string FromId { get; set; }

        [ProtoMember(2, IsRequired = false)]
        public long? FromTimestamp { get; set; }

        [ProtoMember(3, IsRequired = false)]
        public long? ToTimestamp { get; set; }

        [ProtoMember(4, IsRequired = false)]
        public int? MaxMessagesCount { get; set; }
    }
}
