/*
 * Obsolete settings whose happeningParamsMessages list holds GarageBadgeMessage entries rather
 * than HappeningParamsMessage entries.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message.Gacha;

	[Obsolete]
	[XmlType("happeningViewSettings")]
  [MessagePack.MessagePackObject(true)]
	public class HappeningViewSettings
	{
		[XmlElement("happeningParamsMessages")]
		public List<GarageBadgeMessage> HappeningParamsMessages;
	}
