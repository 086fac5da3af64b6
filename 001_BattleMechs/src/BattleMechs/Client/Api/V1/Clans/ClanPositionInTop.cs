using System.Collections.Generic;
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Clans
{
	/// <summary>
	/// A clan of the clan league's top with its rating there.
	/// </summary>
	[ProtoContract]
	public class ClanPositionInTop
	{
		[ProtoMember(1)]
		public Clan Clan { get; set; }

		[ProtoMember(2)]
		public int Rating { get; set; }
	}

	/// <summary>
	/// Asks for the clan league's top; an empty country or league is any.
	/// </summary>
	[ProtoContract]
	public class GetClanLeagueTopQuery
	{
		[ProtoMember(1)]
		public string CountryFlag { get; set; }

		[ProtoMember(2)]
		public string League { get; set; }
	}

	[ProtoContract]
	public class GetClanLeagueTopResponse
	{
		[ProtoMember(1)]
		public List<ClanPositionInTop> Clans { get; set; }
	}
}
