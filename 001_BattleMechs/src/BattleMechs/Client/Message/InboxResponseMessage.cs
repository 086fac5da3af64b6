/*
 * Reports a total and a diff each for hard, soft, rp, premium and influence, plus added items, as
 * protobuf fields 1 to 11. The soft and premium totals are long, while hard, rp and influence are
 * int.
 */
using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message
{
    [ProtoContract]
    [XmlType(TypeName = "inboxResponseMessage")]
    public class InboxResponseMessage : AbstractMessage
    {
        [ProtoMember(1)]
        public int hardDiff;
        [ProtoMember(2)]
        public int softDiff;
        [ProtoMember(3)]
        public int hard;
        [ProtoMember(4)]
        public long soft;
        [ProtoMember(5)]
        public int rpDiff;
        [ProtoMember(6)]
        public int rp;
        [ProtoMember(7)]
        public long premiumDiff;
        [ProtoMember(8)]
        public long premium;
        [ProtoMember(9)]
        [XmlElement]
        public Collection<IdWithType> addedItems;

        [ProtoMember(10)]
        public int influence;
        [ProtoMember(11)]
        public int influenceDiff;
    }
}
