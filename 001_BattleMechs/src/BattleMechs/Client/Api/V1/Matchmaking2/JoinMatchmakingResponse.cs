using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Matchmaking2
{
	/// <summary>
	/// Null when the server gives no estimate.
	/// </summary>
	[ProtoContract]
	public class JoinMatchmakingResponse
	{
		[ProtoMember(1)]
		public long? MillisTillEstimatedMatchingFinish { get; set; }
	}
}
