/*
 * Wraps a friend list for XML, where [XmlElement] writes each Friend as a repeated friends element
 * with no enclosing wrapper.
 */
using System;
using System.Xml.Serialization;

namespace BattleMechs.Client
{
	[XmlTypeAttribute(TypeName = "friendListMessage")]
	[Serializable]
	public class FriendList
	{
		[XmlElement]
		public Collection<Message.Friend> friends;
	}
}
