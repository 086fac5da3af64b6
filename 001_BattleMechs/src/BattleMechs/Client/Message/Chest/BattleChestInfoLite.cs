/*
 * Compact chest record with a chest type and three honor counters, readable as XML and as
 * MessagePack with keys equal to the field names.
 */
using System.Xml.Serialization;

namespace BattleMechs.Client.Message.Chest;

[MessagePack.MessagePackObject(true)]
	public class BattleChestInfoLite
	{
		[XmlElement("chestType")]
		public string ChestType;

		[XmlElement("currentHonor")]
		public int CurrentHonor;

		[XmlElement("currentChestHonor")]
		public int CurrentChestHonor;

		[XmlElement("nextChestHonor")]
		public int NextChestHonor;
	}
