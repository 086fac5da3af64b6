/*
 * Platoon invitation payload: the constructor hands playerId to the BeanWithId base, and platoonId
 * and serverIndex travel as protobuf tags 1 and 2.
 */
using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message
{
	[ProtoContract]
    [XmlType("invitePlatoonMessage")]
	public class InvitePlatoonMessage : BeanWithId {

		[ProtoMember(1)]
		public string platoonId;
		[ProtoMember(2)]
		public int serverIndex;
		
		public InvitePlatoonMessage() {

		}

		public InvitePlatoonMessage(string playerId, string platoonId, int serverIndex) : base(playerId) {
			this.platoonId = platoonId;
			this.serverIndex = serverIndex;
		}
	}
}
