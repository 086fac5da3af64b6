using System.Xml.Serialization;
using ProtoBuf;
using System.Collections.Generic;

namespace BattleMechs.Client.Message
{
    /// <summary>
    /// Wraps an array of identities as repeated "identities" elements and protobuf field 1.
    /// </summary>
    [XmlType("identityList")]
    [ProtoContract]
    public class IdentityList
    {
        [ProtoMember(1)]
        [XmlElement]
        public Identity[] identities;

        public IdentityList()
        {
        }

        /// <summary>
        /// ToArray copies the list, so later changes to the list are not seen; a null list throws.
        /// </summary>
        public IdentityList(List<Identity> identities)
        {
            this.identities = identities.ToArray();
        }
    }
}
