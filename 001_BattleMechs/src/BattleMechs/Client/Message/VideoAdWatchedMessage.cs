/*
 * Adds a placement string, XML element placement, to BeanWithId; this class has XML mapping only.
 */
using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message
{
    [XmlType("videoAdWatchedMessage")]
    public class VideoAdWatchedMessage : BeanWithId
    {
        [XmlElement("placement")]
        public string Placement;
    }
}
