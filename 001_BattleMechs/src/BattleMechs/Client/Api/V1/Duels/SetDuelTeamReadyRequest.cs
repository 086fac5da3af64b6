/*
 * Carries one string DuelId, tag 1; DuelResources.SetReady fills it from its argument.
 */
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Duels
{
	[ProtoContract]
	public class SetDuelTeamReadyRequest
	{
		[ProtoMember(1)]
		public string DuelId { get; set; }
	}
}
