/*
 * Gacha settings for the client, readable as XML and as MessagePack: one GachaContainerSettings
 * per gacha, the permanent gacha bonus progress, and popup messages.
 */
using System.Xml.Serialization;
using BattleMechs.Client.Message.Popup;
  
namespace BattleMechs.Client.Message.Gacha;
  
	[XmlType("gachaClientSettings")]
  [MessagePack.MessagePackObject(true)]
	public class GachaClientSettings
	{
		[XmlElement("gachas")]
		public Collection<GachaContainerSettings> Gachas;

		[XmlElement("permaGachaBonusSettings")]
		public PermaGachaBonusSettings PermaGachaBonusSettings;

		[XmlElement("popupMessages")]
		public Collection<PopupMessage> Popups;
	}
