/*
 * Asks to invite a player into a platoon. The player id goes into the id field inherited from
 * BeanWithId, next to the platoon id and a server index.
 */
using System;
using System.Xml.Serialization;
using BattleMechs.Client.Message;

namespace BattleMechs.Client
{
	[XmlTypeAttribute(TypeName = "invitePlatoonMessage")]
	[Serializable]
	public class InvitePlatoonMessage : BeanWithId
	{
		public String platoonId;
		public int serverIndex;
		
		public InvitePlatoonMessage() {}
		
		public InvitePlatoonMessage(string playerId, String platoonId, int serverIndex) : base(playerId)
		{
			this.platoonId = platoonId;
			this.serverIndex = serverIndex;
		}
	}
}
