/*
 * Three int counters for the permanent gacha bonus: current progress, the progress limit, and a
 * gold chest count.
 */
using System.Xml.Serialization;

namespace BattleMechs.Client.Message.Gacha;

	[XmlType("permaGachaBonusSettings")]
  [MessagePack.MessagePackObject(true)]
	public class PermaGachaBonusSettings
	{
		[XmlElement("progressCurrent")]
		public int ProgressCurrent;

		[XmlElement("progressLimit")]
		public int ProgressLimit;

		[XmlElement("goldChests")]
		public int GoldChests;
	}
