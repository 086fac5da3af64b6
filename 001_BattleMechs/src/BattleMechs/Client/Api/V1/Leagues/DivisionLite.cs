using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Leagues
{
	/// <summary>
	/// A division named only by its league and number, as a player's profile carries it.
	/// </summary>
	[ProtoContract]
	public class DivisionLite
	{
		[ProtoMember(1)]
		public string League { get; set; }

		[ProtoMember(2)]
		public int Number { get; set; }
	}
}
