/*
 * Channel subtype naming one squad by a string id at tag 1; the parameterless constructor serves
 * protobuf-net deserializing.
 */
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Communication
{
	[ProtoContract]
	public class SquadChannel : Channel
	{
		public SquadChannel()
		{
		}

		public SquadChannel(string squadId)
		{
			SquadId = squadId;
		}

		[ProtoMember(1)]
		public string SquadId { get; set; }
	}
}
