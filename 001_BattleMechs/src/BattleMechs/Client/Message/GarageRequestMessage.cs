using System.Xml.Serialization;
using ProtoBuf;
using System.Collections.Generic;

namespace BattleMechs.Client.Message
{
    /// <summary>
    /// Asks for the garage, reporting the last viewed quest modification as one long and per id as
    /// IdWithLong pairs. Store has no protobuf tag, and BadgeRequestMessage extends this type as
    /// protobuf subtype 100.
    /// </summary>
    [ProtoContract]
    [ProtoInclude(100, typeof(BadgeRequestMessage))]
    [XmlType("garageRequestMessage")]
    public class GarageRequestMessage : AbstractMessage
    {
        [ProtoMember(1)]
        public long questLastModificationViewed;
		
		[ProtoMember(2)]
		[XmlElement("questsLastModificationViewed")]
        public List<IdWithLong> questsLastModificationViewed;

        [XmlElement(ElementName = "store")]
        public Store Store;

        public GarageRequestMessage()
        {
        }

        /// <summary>
        /// Sets only the single timestamp; questsLastModificationViewed and Store stay unset.
        /// </summary>
        public GarageRequestMessage(long questLastModificationViewed) : this()
        {
            this.questLastModificationViewed = questLastModificationViewed;
        }
    }
}
