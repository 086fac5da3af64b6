/*
 * Login error message that adds a EULA version and link, a helpdesk string and player support
 * info.
 */
using System.Xml.Serialization;
using BattleMechs.Client.Api.V1.Support;

namespace BattleMechs.Client.Message
{
    [XmlType("loginErrorMessage")]
    public class LoginErrorMessage : ErrorMessage
    {
        [XmlElement("eulaVersion")]
        public string EulaVersion;

        [XmlElement("eulaUrl")]
        public string EulaUrl;

        public string helpdesk;

        [XmlElement]
        public PlayerSupportInfo supportInfo;
    }
}
