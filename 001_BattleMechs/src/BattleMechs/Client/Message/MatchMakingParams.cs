/*
 * Matchmaking inputs, hangar power and battle rating, as root element matchMakingParams with
 * protobuf tags 1 and 2.
 */
using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message
{
	[ProtoContract]
    [XmlRoot("matchMakingParams")]
	public class MatchMakingParams {
		[ProtoMember(1)]
		public int hangarPower;
        [ProtoMember(2)]
		public double battleRating;
	}
}
