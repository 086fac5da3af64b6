/*
 * XML wrapper holding a single url string. ConfigurationMessage uses it for localization.
 */
using System.Xml.Serialization;
  
namespace BattleMechs.Client.Message.Config;
  
	[XmlType("resourceElementMessage")]
	public class ResourceElementMessage
	{
		[XmlElement("url")]
		public string Url;
	}
