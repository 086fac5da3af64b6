/*
 * Response with no fields of its own that scopes nine nested protobuf-net contracts, each also
 * empty, so code outside must name them through the GetMatchmakingStateResponse prefix, as in
 * GetMatchmakingStateResponse.Player.
 */
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Matchmaking2
{
	[ProtoContract]
	public class GetMatchmakingStateResponse
	{
		[ProtoContract]
		public class Division {}

		[ProtoContract]
		public class ExtendGameApplication {}

		[ProtoContract]
		public class GameModesPreference {}

		[ProtoContract]
		public class HangarPower {}

		[ProtoContract]
		public class LeagueScores {}

		[ProtoContract]
		public class Player {}

		[ProtoContract]
		public class Realm {}

		[ProtoContract]
		public class SoloApplication {}

		[ProtoContract]
		public class SquadApplication {}
	}
}
