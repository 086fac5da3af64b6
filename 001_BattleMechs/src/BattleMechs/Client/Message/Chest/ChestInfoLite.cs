/*
 * Obsolete XML chest state. RegularChestInfoLite carries the same fields plus OpenDuration, and
 * RegularChestOpenRewardMessage still sends this type alongside it.
 */
using System;
using System.Xml.Serialization;
  
namespace BattleMechs.Client.Message.Chest;

  [Obsolete]
	[XmlType("chestInfoLite")]
	public class ChestInfoLite
	{
		[XmlElement("chestType")]
		public string ChestType;

		[XmlElement("serverDeltaTime")]
		public long ServerDeltaTime;

		[XmlElement("capacity")]
		public int Capacity;

		[XmlElement("currentCount")]
		public int CurrentCount;

		[XmlElement("videoAdStateMessage")]
		public VideoAdStateMessage VideoAdStateMessage;
	}
