using System.Xml.Serialization;
using ProtoBuf;
using MessagePack;

namespace BattleMechs.Client.Message
{
    /// <summary>
    /// A pair of identity type and identity id, such as a social network account link. XmlRoot and
    /// XmlType share the name "identity".
    /// </summary>
    [XmlType("identity")]
    [XmlRoot("identity")]
    [ProtoContract]
    [MessagePack.MessagePackObject(true)]
    public class Identity
    {
        [ProtoMember(1)]
		public string identityType;
		
		[ProtoMember(2)]
		public string identityId;

        public Identity()
        {
        }

        /// <summary>
        /// Stores the type and id as given, without checking either value.
        /// </summary>
        public Identity(string type, string id)
        {
            identityType = type;
            identityId = id;
        }
    }
}
