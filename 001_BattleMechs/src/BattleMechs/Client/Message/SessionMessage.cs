/*
 * Session data with player id, session id and identity. Configuration has no protobuf tag, so only
 * XML carries it.
 */
using System.Xml.Serialization;
using BattleMechs.Client.Message.Config;
using ProtoBuf;


namespace BattleMechs.Client.Message{
	[ProtoContract]
    [XmlRoot("sessionMessage")]
	public class SessionMessage {

		[ProtoMember(1)]
		public string playerId;
		[ProtoMember(2)]
		public string sessionId;
        [ProtoMember(3)]
		public string identity;
		[XmlElement("configuration")]
		public ConfigurationMessage Configuration;
	}
}
