using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Festival
{
	/// <summary>
	/// One donation pack: paying Price in Currency adds Experience to the clan.
	/// </summary>
	[ProtoContract]
	public class ClanExpansionPrice
	{
		[ProtoMember(1)]
		public string Currency { get; set; }

		[ProtoMember(2)]
		public int Experience { get; set; }

		[ProtoMember(3)]
		public int Price { get; set; }
	}
}
