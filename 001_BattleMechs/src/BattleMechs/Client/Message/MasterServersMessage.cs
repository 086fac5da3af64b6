/*
 * Server list keyed by integer index. Protobuf and XML fill the servers list directly. MessagePack
 * skips servers and fills the Servers dictionary instead, and OnAfterDeserialize then rebuilds
 * servers from it, so readers can use servers whichever format arrived.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using MessagePack;
using System;
using ProtoBuf;
using System.Linq;

namespace BattleMechs.Client.Message
{
	[ProtoContract, MessagePackObject(true), XmlType("masterServersMessage")]
	public class MasterServersMessage : IMessagePackSerializationCallbackReceiver {

		[ProtoMember(1),IgnoreMember, XmlArray("servers"), XmlArrayItem("entry")]
        public List<IntToServer> servers;
        [XmlIgnore]
        public Dictionary<string, NetAddress> Servers;

        /// <summary>
        /// A null Servers yields an empty list rather than null. Keys are parsed as Int32, and a
        /// key that fails to parse, such as "main", becomes 0, so "0" and "main" would both give
        /// key 0 and both entries are kept.
        /// </summary>
        public void OnAfterDeserialize() {
            if (Servers == null) {
                this.servers = new List<IntToServer>(0);
                return;
            }
            this.servers = new List<IntToServer>(Servers.Count);
            foreach (KeyValuePair<string, NetAddress> entry in Servers) {
                this.servers.Add(new IntToServer {key = Int32.TryParse(entry.Key, out var k) ? k : 0, value = entry.Value});
            }
        }

        public void OnBeforeSerialize() {
            //do nothing
        }
    }
    
    [ProtoContract, MessagePackObject(true)]
	public class IntToServer {
        [ProtoMember(1)]
		public int key;
        [ProtoMember(2)]
		public NetAddress value;
    }
}
