/*
 * Describes one suggestion as protobuf fields 1 to 11: type and name, hc, sc and rp costs, count,
 * level, display level, current and next matchmaking levels, and rank. SuggestionType holds string
 * codes for upgrade, open slot, new item, premium and rank-up suggestions, covering mechs,
 * equipment and modules.
 */
using BattleMechs.Client.Message;
using MessagePack;
using ProtoBuf;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message
{
    [ProtoContract]
    [XmlRoot("suggestionMessage")]
    [MessagePackObject(true)]
    public class SuggestionMessage : BeanWithId
    {
        [ProtoMember(1)]
        public string type;
        [ProtoMember(2)]
        public string name;
        [ProtoMember(3)]
        public int hcCost;
        [ProtoMember(4)]
        public int scCost;
        [ProtoMember(5)]
        public int rpCost;
        [ProtoMember(6)]
        public int count;
        [ProtoMember(7)]
        public int level;
        [ProtoMember(8)]
        public int displayLevel;
        [ProtoMember(9)]
        public int currentMatchmakingLevel;
        [ProtoMember(10)]
        public int nextMatchmakingLevel;
        [ProtoMember(11)]
        public int rank;
    }

    /// <summary>
    /// These are const, so their values are copied into calling code at compile time; a changed
    /// value needs the callers rebuilt.
    /// </summary>
    public class SuggestionType
    {
        public const string UP_MECH = "UP_MECH";
        public const string UP_EQUIP = "UP_EQUIP";
        public const string UP_MODULE = "UP_MODULE";

        public const string OPEN_SLOT = "OPEN_SLOT";

        public const string NEW_MECH = "NEW_MECH";
        public const string NEW_EQUIP = "NEW_EQUIP";
        public const string NEW_MODULE = "NEW_MODULE";

        public const string PREMIUM = "PREMIUM";

        public const string UP_RANK_MECH = "UP_RANK_MECH";
        public const string UP_RANK_EQUIP = "UP_RANK_EQUIP";
        public const string UP_RANK_MODULE = "UP_RANK_MODULE";
    }
}
