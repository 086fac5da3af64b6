/*
 * Popup content: text, localization keys, template, linked source ids, style and art.
 */
using MessagePack;
using System.Xml.Serialization;
using System.Collections.Generic;
using System;
namespace BattleMechs.Client.Message.Popup
{
	[MessagePackObject(true)]
	[XmlType("popupMessage")]
	public class PopupMessage
	{
		/// <summary>
		/// These three fields have no XmlElement, so XML uses the field names id, title and
		/// description as element names.
		/// </summary>
		public string id;
		public string title;
		public string description;
		[XmlElement("titleKey")]
		public string TitleKey;
		[XmlElement("descriptionKey")]
		public string DescriptionKey;
		
		[XmlElement]
		public List<int> template;
		
		/// <summary>
		/// Obsolete. XmlElement writes each id as a repeated offerIds element.
		/// </summary>
		[Obsolete]
		[XmlElement]
		public List<string> offerIds;
		
		[XmlElement("sourceIds")]
		public List<string> sourceIds;
		[XmlElement("style")]
		public PopupStyle Style;
		[XmlElement("art")]
		public PopupArt Art;
	}
}
