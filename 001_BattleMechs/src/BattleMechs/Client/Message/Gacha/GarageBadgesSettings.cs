/*
 * Holds the list of GarageBadgeMessage entries, readable as XML and as MessagePack.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message.Gacha;

	[XmlType("garageBadgesSettings")]
  [MessagePack.MessagePackObject(true)]
	public class GarageBadgesSettings
	{
		[XmlElement("garageBadgeMessages")]
		public List<GarageBadgeMessage> GarageBadgeMessages;
	}
