using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Communication
{
	/// <summary>
	/// A chat channel. The concrete type says whose channel it is and travels through the
	/// ProtoIncludes; UnknownChannel stands for a kind this client does not know.
	/// </summary>
	[ProtoContract]
	[ProtoInclude(1, typeof(UnknownChannel))]
	[ProtoInclude(2, typeof(PlayerChannel))]
	[ProtoInclude(3, typeof(ClanChannel))]
	[ProtoInclude(4, typeof(SquadChannel))]
	[ProtoInclude(5, typeof(GlobalChannel))]
	[ProtoInclude(6, typeof(DuelChannel))]
	public abstract class Channel {}
}
