using System.Collections.Generic;
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Leagues
{
	/// <summary>
	/// The divisions of both ladders, personal and clan, from the lowest up.
	/// </summary>
	[ProtoContract]
	public class DivisionsConfig
	{
		[ProtoMember(1)]
		public List<DivisionInfo> PersonalDivisions { get; set; }

		[ProtoMember(2)]
		public List<DivisionInfo> ClanDivisions { get; set; }
	}
}
