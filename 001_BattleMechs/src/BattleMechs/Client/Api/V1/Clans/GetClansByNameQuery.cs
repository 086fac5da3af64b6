using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Clans
{
	/// <summary>
	/// The clans whose name holds Name, in the window of the matches; a null CountryFlag is any
	/// country.
	/// </summary>
	[ProtoContract]
	public class GetClansByNameQuery
	{
		[ProtoMember(1)]
		public Window Window { get; set; }

		[ProtoMember(2)]
		public string Name { get; set; }

		[ProtoMember(3)]
		public string CountryFlag { get; set; }
	}
}
