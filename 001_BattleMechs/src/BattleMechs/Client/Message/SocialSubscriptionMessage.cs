/*
 * Social subscription state for one id: identity type, a disable flag and the creation time, which
 * is kept as a string.
 */
using System.Xml.Serialization;
using ProtoBuf;


namespace BattleMechs.Client.Message
{
    [ProtoContract]
    [XmlType("socialSubscriptionMessage")]
    public class SocialSubscriptionMessage : BeanWithId {

        [ProtoMember(1)]
        public string identityType;
        [ProtoMember(2)]
        public bool disable;
        [ProtoMember(3)]
        public string createTime;
    }
}
