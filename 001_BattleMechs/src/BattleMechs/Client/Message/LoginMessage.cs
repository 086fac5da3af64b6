/*
 * Login request body: identity and player ids, push id, locale, store, client time, auth code,
 * device details and install ids. XmlRoot lets it be the root element loginMessage, and protobuf
 * uses tags 1 to 14.
 */
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message
{
	[ProtoContract]
    [XmlRoot("loginMessage")]
	public class LoginMessage {

		[ProtoMember(1)]
		public string identityType;
        [ProtoMember(2)]
		public string identityId;
        [ProtoMember(3)]
		public string playerId;
        [ProtoMember(4)]
		public string pushId;
        [ProtoMember(5)]
		public string locale;
        [ProtoMember(6)]
		public string store;
        [ProtoMember(7)]
		public string dateTime;
        [ProtoMember(8)]
		public long clientTime;
        [ProtoMember(9)]
		public string authCode;
        [ProtoMember(10)]
		public string device;

        /// <summary>
        /// The PascalCase fields name their XML elements explicitly, so the element names stay
        /// camelCase like those of the other fields.
        /// </summary>
        [ProtoMember(11)]
		[XmlElement("eulaChecked")]
		public bool EulaChecked;
        [ProtoMember(12)]
		[XmlElement("gpu")]
		public string Gpu;
        [ProtoMember(13)]
		[XmlElement("installIds")]
		public Collection<string> InstallIds;
        [ProtoMember(14)]
		[XmlElement("ledouSessionId")]
		public string LedouSessionId;
	}
}
