/*
 * XML configuration reply holding a localization resource reference and a list of available media
 * names.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message.Config;

	[XmlType("configurationMessage")]
	public class ConfigurationMessage
	{
		[XmlElement("localization")]
		public ResourceElementMessage Localization;

    /// <summary>
    /// XmlElement on a List writes each string as its own availableMedia element, with no wrapping
    /// element.
    /// </summary>
    [XmlElement("availableMedia")]
    public List<string> AvailableMedia;
	}
