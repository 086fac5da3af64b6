/*
 * List of shard infos, serialized in XML as repeated list elements and in MessagePack by field
 * name.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using BattleMechs.Client.Message;
using System.Xml.Serialization;
using MessagePack;

namespace BattleMechs.Client.Message
{
    [XmlType("shardsInfoMessage"), MessagePackObject(true)]
    public class ShardsInfoMessage {
        [XmlElement(ElementName="list")]
        public Collection<ShardInfo> List;
    }
}
