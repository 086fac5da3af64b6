/*
 * Protobuf request with a required squad id, an optional nullable GameMode and an optional list of
 * allowed modes. The last two are public fields rather than properties.
 */
using System.Collections.Generic;
using BattleMechs.Client.Api.V1.Matchmaking2;
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Squads2
{
	[ProtoContract]
	public class JoinSquadMatchmakingRequest
	{
		[ProtoMember(1, IsRequired = true)]
		public string SquadId { get; set; }

		[ProtoMember(2, IsRequired = false)]
		public GameMode? GameMode;

		[ProtoMember(3, IsRequired = false)]
		public List<GameMode> AllowedGameModes;
	}
}
