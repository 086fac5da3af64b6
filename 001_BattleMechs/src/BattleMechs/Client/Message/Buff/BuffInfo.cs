/*
 * XML description of one buff in the shop list of BuffsInfoMessage. It carries identifiers, a
 * collection of IdWithLong prices, type and kind strings, duration, percentage and amount values,
 * and a ShowInShop flag.
 */
using System.Xml.Serialization;

namespace BattleMechs.Client.Message.Buff;

	[XmlType("buffInfo")]
  public class BuffInfo
	{
		[XmlElement("id")]
		public string Id;

		[XmlElement("classifier")]
		public string Classifier;

		[XmlElement("prices")]
		public Collection<IdWithLong> Prices;

		[XmlElement("type")]
		public string Type;

		[XmlElement("kind")]
		public string Kind;

		[XmlElement("duration")]
		public long Duration;

		[XmlElement("percentage")]
		public int Percentage;

		[XmlElement("clanPercentage")]
		public int ClanPercentage;

		[XmlElement("amount")]
		public int Amount;

		[XmlElement("showInShop")]
		public bool ShowInShop;
	}
