/*
 * Extends ErrorMessage with the EULA version and URL, and is serialized as an XML root element.
 */
using System.Xml.Serialization;
namespace BattleMechs.Client.Message.Player
{
	[XmlRoot("eulaAcceptMessage")]
	public class EulaAcceptMessage : ErrorMessage
	{
			
		[XmlElement("eulaVersion")]
		public string EulaVersion;
		[XmlElement("eulaUrl")]
		public string EulaUrl;
	}
}
