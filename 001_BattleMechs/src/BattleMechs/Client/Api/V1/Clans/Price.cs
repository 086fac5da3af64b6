/*
 * Soft (tag 1) and Hard (tag 2) long amounts; clan settings use it for prices.
 */
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Clans
{
	[ProtoContract]
	public class Price
	{
		[ProtoMember(1)]
		public long Soft { get; set; }

		[ProtoMember(2)]
		public long Hard { get; set; }
	}
}
