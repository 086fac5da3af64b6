/*
 * Per-player duel score line that can be read as XML or as protobuf. The numbers 1 to 9 give each
 * field its identity on the wire, so renumbering them breaks older data.
 */
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message.Battle
{
    [ProtoContract]
    [XmlType("duelScoreLineMessage")]
    [XmlRoot("duelScoreLineMessage")]
    public class DuelScoreLineMessage
    {
        [ProtoMember(1)]
        public string teamId;

        [ProtoMember(2)]
        public string playerId;

        [ProtoMember(3)]
        public string store;

        [ProtoMember(4)]
        public int deaths;

        [ProtoMember(5)]
        public int kills;

        [ProtoMember(6)]
        public int scores;

        [ProtoMember(7)]
        public int damage;

        [ProtoMember(8)]
        public int capturedPoints;

        /// <summary>
        /// Unwrapped list: each item is its own money element, with no container element around the
        /// items.
        /// </summary>
        [ProtoMember(9)]
        [XmlElement()]
        public Collection<IdWithLong> money;
    }
}
