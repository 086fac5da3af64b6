/*
 * Per-player battle score line, readable as XML or protobuf. Tags 1 to 13 identify the protobuf
 * fields. Honor points, clan data, league deltas, capture scores, frags and resurrection tokens
 * have no tag and exist only in XML.
 */
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message.Battle
{
    [ProtoContract]
    [XmlType("scoreLineMessage")]
    [XmlRoot("scoreLineMessage")]
    public class ScoreLineMessage
	{
		[ProtoMember(1)]
		public string teamId;
        
		[ProtoMember(2)]
		public string playerId;

        /// <summary>
        /// Tag 13 although declared third: protobuf matches fields by number, not by declaration
        /// order, so the next new field takes 14.
        /// </summary>
        [ProtoMember(13)]
        public string store;
        
		[ProtoMember(3)]
		public int deaths;
        
		[ProtoMember(4)]
		public int kills;
        
		[ProtoMember(5)]
		public int scores;

		[ProtoMember(6)]
		public int soft;
        
		[ProtoMember(7)]
		public int hard;

		[ProtoMember(8)]
		public int exp;
		
		[XmlElement(ElementName = "honorPoints")]
		public int HonorPoints;

		[ProtoMember(9)]
		public int damage;

        [ProtoMember(10)]
		public int capturedPoints;

		/// <summary>
		/// Nullable, unlike the plain counters, so an absent value stays null instead of becoming
		/// 0.
		/// </summary>
		[XmlElement(ElementName = "clanId")]
		public long? ClanId { get; set; }
        
		[XmlElement(ElementName = "captureScores")]
		public int CaptureScores;

		[XmlElement(ElementName = "personalLeagueScoresDelta")] 
		public int? PersonalLeagueScoresDelta { get; set; }

		[XmlElement(ElementName = "clanLeagueScoresImpact")] 
		public int? ClanLeagueScoresImpact { get; set; }
		
		/// <summary>
		/// The only member with both an explicit XML element name and a protobuf tag.
		/// </summary>
		[XmlElement(ElementName = "squadId")]
		[ProtoMember(11)]
		public string SquadId;

		[ProtoMember(12)]
		[XmlElement()]
		public Collection<IdWithLong> money;

		[XmlElement("frags")]
		public int Frags;
        
		[XmlElement("resurrectionTokens")]
		public int ResurrectionTokens;
	}
}
