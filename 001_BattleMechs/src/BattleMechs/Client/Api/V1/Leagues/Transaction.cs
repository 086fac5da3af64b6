using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Leagues
{
	/// <summary>
	/// A signed reward the client hands back to the server to collect it.
	/// </summary>
	[ProtoContract]
	public class Transaction
	{
		[ProtoMember(1)]
		public string Payload { get; set; }

		[ProtoMember(2)]
		public string Signature { get; set; }
	}
}
