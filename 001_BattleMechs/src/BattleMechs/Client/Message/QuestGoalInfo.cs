/*
 * Quest goal message carrying invite-post goal data as protobuf field 1.
 */
using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message
{
	[ProtoContract]
	[XmlType("questGoalInfo")]
	public class QuestGoalInfo
	{
		[ProtoMember(1)]
		public InvitePostGoalInfo invitePost;
	}
}
