/*
 * Snapshot of laboratory state in one message: soft, hard and rp amounts, level progress, slot
 * data, the simple and premium research on offer, the research list and checkpoints. Each field
 * has a fixed protobuf tag from 1 to 22, so tags must not be renumbered or reused. Nested
 * ResearchInfo and LabCheckpointInfo objects are written through their own contracts.
 */
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message
{
	[ProtoContract]
    [XmlType("laboratoryMessage")]
	public class LaboratoryMessage : AbstractMessage {

		[ProtoMember(1)]
		public long soft;
        [ProtoMember(2)]
		public int hard;
        [ProtoMember(3)]
		public int rp;
        [ProtoMember(4)]
		public int level;
        [ProtoMember(5)]
		public int levelStart;
        [ProtoMember(6)]
		public int nextLevel;
        [ProtoMember(7)]
		public int labScores;
        [ProtoMember(8)]
		public int labScoresDelta;
        [ProtoMember(9)]
		public int maxLabLevel;
        [ProtoMember(10)]
		public int slotsCount;
        /// <summary>
        /// With XmlElement on a collection, XmlSerializer writes each level as a repeated
        /// slotsLevels element with no wrapping element.
        /// </summary>
        [ProtoMember(11)]
		[XmlElement]
		public Collection<int> slotsLevels;
        [ProtoMember(12)]
		public ResearchInfo availableSimpleResearch;
        [ProtoMember(13)]
		public ResearchInfo availablePremiumResearch;
        [ProtoMember(14)]
		public int firstPremiumHardPrice;
        [ProtoMember(15)]
		public int firstPremiumSoftPrice;
        [ProtoMember(16)]
		public int firstPremiumRpReward;
        [ProtoMember(17)]
		public long toNextDay;
        [ProtoMember(18)]
		public double critMultiplier;
        [ProtoMember(19)]
		public int critScoresCount;
        [ProtoMember(20)]
		[XmlElement]
		public Collection<ResearchInfo> researches;
        [ProtoMember(21)]
		[XmlElement]
		public Collection<LabCheckpointInfo> checkpoints;

        [ProtoMember(22)]
		public int badge;

		public LaboratoryMessage() {
		
		}
	}
}
