/*
 * Links an Identity to a player id and display name, with both the XML root and type named friend.
 */
using System;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message
{
	[XmlTypeAttribute(TypeName = "friend")]
	[XmlRootAttribute("friend")]
	[Serializable]
	public class Friend
	{
		public Identity identity;
		public String playerId;
        public String name;
    }
}
