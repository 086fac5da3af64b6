/*
 * One lab research: id, then start, until, duration and remaining times as longs, a done flag,
 * soft and hard prices, rp reward, lab scores, boost values and crit settings, mapped to protobuf
 * tags 1 to 15.
 */
using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message
{
	[ProtoContract]
    [XmlType("researchInfo")]
	public class ResearchInfo : AbstractMessage {

		/// <summary>
		/// The id is a long here, not a string as in the id-carrying beans.
		/// </summary>
		[ProtoMember(1)]
		public long id;
        [ProtoMember(2)]
		public long startTime;
        [ProtoMember(3)]
		public long untilTime;
        [ProtoMember(4)]
		public long duration;
        [ProtoMember(5)]
		public long remainingTime;
        [ProtoMember(6)]
		public bool done;
        [ProtoMember(7)]
		public long softPrice;
        [ProtoMember(8)]
		public long hardPrice;
        [ProtoMember(9)]
		public long rpReward;
        [ProtoMember(10)]
		public long labScores;
        [ProtoMember(11)]
		public int boostPriceSoft;
        [ProtoMember(12)]
		public int boostLabScores;
        [ProtoMember(13)]
		public int boostRpReward;
        [ProtoMember(14)]
		public double critMultiplier;
        [ProtoMember(15)]
		public int critScoresCount;
		
		public ResearchInfo() {
			
		}
	}
}
