using System;
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Communication
{
	/// <summary>
	/// One page of the player's persistent (inbox) messages; a null member is no bound.
	/// </summary>
	[ProtoContract]
	public class GetPersistentMessagesQuery
	{
		[ProtoMember(1, IsRequired = false)]
		public int? Limit { get; set; }

		/// <summary>
		/// The page starts after this message.
		/// </summary>
		[ProtoMember(2, IsRequired = false)]
		public string FromId { get; set; }

		[ProtoMember(3, IsRequired = false)]
		public DateTime? FromDate { get; set; }

		[ProtoMember(4, IsRequired = false)]
		public DateTime? ToDate { get; set; }
	}
}
