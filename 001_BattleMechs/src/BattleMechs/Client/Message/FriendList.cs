using System.Xml.Serialization;
using ProtoBuf;
using System.Collections.ObjectModel;
using MessagePack;

namespace BattleMechs.Client.Message
{
    /// <summary>
    /// Wraps friends as repeated "friends" elements in XML and protobuf field 1.
    /// </summary>
    [XmlType("friendListMessage")]
    [ProtoContract]           
    public class FriendList
    {
        [ProtoMember(1)]
        [XmlElement]
		public Collection<Friend> friends;
    }
}
