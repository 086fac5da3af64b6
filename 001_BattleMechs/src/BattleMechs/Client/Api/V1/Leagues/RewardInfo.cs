using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Leagues
{
	/// <summary>
	/// A currency left null gives none of it.
	/// </summary>
	[ProtoContract]
	public class RewardInfo
	{
		[ProtoMember(1)]
		public int? Hard { get; set; }

		[ProtoMember(2)]
		public int? Soft { get; set; }

		[ProtoMember(3)]
		public int? Wp { get; set; }
	}
}
