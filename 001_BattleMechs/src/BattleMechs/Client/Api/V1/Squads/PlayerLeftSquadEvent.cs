/*
 * Protobuf notification for a player leaving a squad, with the same two tagged fields as the join
 * event.
 */
using System.Collections.Generic;
using BattleMechs.Common.V1.Communication;
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Squads
{
	[ProtoContract]
	public class PlayerLeftSquadEvent : INotification
	{
		[ProtoMember(1)]
		public string ResponsibleId { get; set; }

		[ProtoMember(2)]
		public List<string> SquadMemberIds { get; set; }
	}
}
