/*
 * Festival record readable as XML and as MessagePack: a DateRangeWithId id, a style id, external
 * links and a timer flag.
 */
using System.Xml.Serialization;

namespace BattleMechs.Client.Message.Festival;

	[XmlType("festivalInfoMessage")]
  [MessagePack.MessagePackObject(true)]
	public class FestivalInfoMessage
	{
		[XmlElement("id")] public DateRangeWithId Id;
		[XmlElement("styleId")] public string StyleId;
		[XmlElement("links")] public ExternalLinks Links;
		[XmlElement("timer")] public bool Timer;
	}
