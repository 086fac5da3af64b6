using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Clans
{
	/// <summary>
	/// A page of the players whose name or battle tag is Name: Limit players from Offset.
	/// </summary>
	[ProtoContract]
	public class GetPlayersByNameQuery
	{
		[ProtoMember(1)]
		public string Name { get; set; }

		[ProtoMember(2)]
		public int Offset { get; set; }

		[ProtoMember(3)]
		public int Limit { get; set; }
	}
}
