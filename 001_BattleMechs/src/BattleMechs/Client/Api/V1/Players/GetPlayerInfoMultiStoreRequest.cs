using System.Collections.Generic;
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Players
{
	/// <summary>
	/// Each player is looked up in the store given with it.
	/// </summary>
	[ProtoContract]
	public class GetPlayerInfoMultiStoreRequest
	{
		[ProtoMember(1)]
		public List<Player> Players { get; set; }

		[ProtoContract]
		public class Player
		{
			[ProtoMember(1)]
			public string Id { get; set; }

			[ProtoMember(2)]
			public string Store { get; set; }
		}
	}
}
