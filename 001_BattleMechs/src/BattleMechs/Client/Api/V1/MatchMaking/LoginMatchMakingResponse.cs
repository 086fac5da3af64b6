using ProtoBuf;
using System.Xml.Serialization;

namespace BattleMechs.Client.Api.V1.MatchMaking
{
	/// <summary>
	/// The matchmaking session a login opened; HangarClient sends session-bound requests under it.
	/// </summary>
	[ProtoContract]
	[XmlType("loginMatchMakingResponse")]
	public class LoginMatchMakingResponse
	{
		[ProtoMember(1)]
		public long MatchMakingSessionId;
	}
}
