/*
 * XML request to open a gacha container. It adds excluded item ids, a selected index, a count and
 * video ad data to the GachaMessage fields.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
  
namespace BattleMechs.Client.Message.Gacha;
  
	[XmlType("gachaOpenMessage")]
	public class GachaOpenMessage : GachaMessage
	{
		[XmlElement("excludedItemIds")]
		public List<string> ExcludedItemIds;

		[XmlElement("selectedIndex")]
		public int SelectedIndex;

		[XmlElement("count")]
		public int Count;

		/// <summary>
		/// Obsolete flag kept beside the newer VideoAd field.
		/// </summary>
		[Obsolete]
		[XmlElement("openedByVideoAd", ElementName = "openedByVideoAd")]
		public bool OpenedByVideoAd;

		[XmlElement("videoAd")]
		public VideoAdWatchedMessage VideoAd;
	}
