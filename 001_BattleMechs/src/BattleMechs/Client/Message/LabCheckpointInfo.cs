/*
 * Holds one checkpoint entry, scoresPoint and rpReward, as protobuf tags 1 and 2;
 * LaboratoryMessage carries a collection of these.
 */
using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message
{
	[ProtoContract]
    [XmlType("labCheckpointInfo")]
	public class LabCheckpointInfo : AbstractMessage {
        	
        [ProtoMember(1)]
		public int scoresPoint;
        [ProtoMember(2)]
		public int rpReward;

		public LabCheckpointInfo() {
		}

	}

}
