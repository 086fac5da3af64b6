/*
 * Obsolete XML message pairing a ChestInfoLite with reward messages. RegularChestStatusMessage is
 * the counterpart built on RegularChestInfoLite.
 */
using System;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message.Chest;

  [Obsolete]
	[XmlType("chestStatusMessage")]
	public class ChestStatusMessage
	{
		[XmlElement("chestInfoLite")]
		public ChestInfoLite ChestInfoLite;

		[XmlElement("chestRewardMessages")]
		public Collection<ChestRewardMessage> ChestRewardMessages;
	}
