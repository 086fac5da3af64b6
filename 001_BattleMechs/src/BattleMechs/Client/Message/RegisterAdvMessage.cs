/*
 * Advertising attribution registration with campaign id, device ids and store. The class has only
 * XML mappings, with no protobuf or MessagePack attributes.
 */
using System.Xml.Serialization;

namespace BattleMechs.Client.Message
{
    [XmlType("registerAdvMessage")]
    public class RegisterAdvMessage : AbstractMessage {
		[XmlElement("advCompaignId")]
		public string AdvCompaignId;
        [XmlElement("appsflyerDeviceId")]
        public string AppsflyerDeviceId;
        [XmlElement("advertisingIdentifier")]
        public string AdvertisingIdentifier;

        [XmlElement("store")]
        public Store Store;
    }
}
