/*
 * Carries four strings as protobuf fields 1 to 4: identity type, current identity, obtained
 * identity and an auth code.
 */
using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message
{
    [ProtoContract]
    [XmlRoot("verifyIdentityMessage")]
    public class VerifyIdentityMessage
    {
        [ProtoMember(1)]
        public string identityType;
        [ProtoMember(2)]
        public string currentIdentity;
        [ProtoMember(3)]
        public string obtainedIdentity;
        [ProtoMember(4)]
        public string authCode;
    }
}
