/*
 * One reward line, readable as XML or protobuf, holding type, multipliers, amounts, count, mech
 * id, money and festival multipliers. Only members with ProtoMember travel over protobuf, while
 * XmlSerializer also writes the protobuf fields under their own names.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message.Battle
{
    [ProtoContract]
    [XmlRoot("reward")]
    public class Reward
    {
        /// <summary>
        /// A free string rather than an enum, so an unknown type value deserializes without error.
        /// </summary>
        [ProtoMember(1)]
        public string rewardType;
        
        [ProtoMember(2)]
        public double softMultiplier;
        
        [ProtoMember(3)]
        public double expMultiplier;
        
        /// <summary>
        /// No protobuf tag here, so this value is lost in a protobuf round trip; the same holds for
        /// HonorPoints, PositionInTeam and FestivalMultiplier. A new protobuf field needs tag 10 or
        /// higher.
        /// </summary>
        [XmlElement("hardMultiplier")]
        public double HardMultiplier;
        
        [XmlElement("honorMultiplier")]
        public double HonorMultiplier;

        [ProtoMember(4)]
        public int softAmount;
        
        [ProtoMember(5)]
        public int expAmount;
        
        [ProtoMember(6)]
        public int hardAmount;

        [XmlElement("honorPoints")]
        public int HonorPoints;

        [ProtoMember(7)]
        public int count;
        
        [ProtoMember(8)]
        public string mechId;

        [ProtoMember(9)]
        [XmlElement()]
        public Collection<IdWithLong> money;
        
        [XmlElement("positionInTeam")]
        public int PositionInTeam;
        
        [XmlElement("festivalMultiplier")]
        public List<FestivalMultiplierMessage> FestivalMultiplier;
    }
}
