/*
 * Holds reward history as a collection of RewardHistoryEntryMessage, protobuf field 1 and history
 * XML elements.
 */
using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message
{
    [ProtoContract]
    [XmlType(TypeName = "playerRewardHistoryMessage")]
    public class PlayerRewardHistoryMessage
    {
        [ProtoMember(1)]
        [XmlElement]
        public Collection<RewardHistoryEntryMessage> history;
    }
}
