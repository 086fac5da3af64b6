/*
 * Art ids for a popup. The header and main banner ids are Obsolete, which leaves bannerId as the
 * one field that does not raise compiler warnings.
 */
using MessagePack;
using System.Xml.Serialization;
using System;
namespace BattleMechs.Client.Message.Popup
{
	[MessagePackObject(true)]
	[XmlRoot("popupArt")]
	public class PopupArt
	{
		[Obsolete]
		[XmlElement("headerBannerId")]
		public string HeaderBannerId;
		[Obsolete]
		[XmlElement("mainBannerId")]
		public string MainBannerId;
		[XmlElement("bannerId")]
		public string BannerId;
	}
}
