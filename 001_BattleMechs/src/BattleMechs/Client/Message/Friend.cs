using System.Xml.Serialization;
using ProtoBuf;
using MessagePack;

namespace BattleMechs.Client.Message
{
    /// <summary>
    /// A friend entry pairing an identity with player id, name and level. XmlRoot and XmlType share
    /// one name, so it reads the same standalone or nested.
    /// </summary>
    [XmlRoot("friend")]
    [XmlType("friend")]
    [ProtoContract]
    public class Friend
    {
        [ProtoMember(1)]
		public Identity identity;
		
		[ProtoMember(2)]
		public string playerId;
		
		[ProtoMember(3)]
		public string name;
		
		[ProtoMember(4)]
		public int level;
    }
}
