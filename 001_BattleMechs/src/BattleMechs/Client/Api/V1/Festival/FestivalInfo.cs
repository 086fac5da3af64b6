using System.Collections.Generic;
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Festival
{
	/// <summary>
	/// The clan's state in a festival: the funds donated per currency and the activities on
	/// offer. Either may be null.
	/// </summary>
	[ProtoContract]
	public class FestivalInfo
	{
		[ProtoMember(1)]
		public List<Money> Funds { get; set; }

		[ProtoMember(2)]
		public FestivalActivities Activities { get; set; }
	}
}
