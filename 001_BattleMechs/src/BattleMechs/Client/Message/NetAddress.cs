/*
 * Host and port of one server, used as the value in MasterServersMessage entries across protobuf,
 * MessagePack and XML.
 */
using System.Xml.Serialization;

using ProtoBuf;
using MessagePack;

namespace BattleMechs.Client.Message
{
	[ProtoContract, MessagePackObject(true), XmlType("netAddress")]
	public class NetAddress {
        [ProtoMember(1)]
		public string host;
        [ProtoMember(2)]
		public int port;
	}
}
