/*
 * Key-value attributes and string tags, serialized to protobuf and to XML. In XML each array
 * becomes a wrapper element with one child element per item.
 */
using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Support
{
	[ProtoContract]
    public class PlayerSupportInfo
    {
        [ProtoMember(1)]
        [XmlArray("attributes"), XmlArrayItem("attribute")]
        public PlayerSupportInfoAttribute[] Attributes { get; set; }

        [ProtoMember(2)]
        [XmlArray("tags"), XmlArrayItem("tag")]
        public string[] Tags { get; set; }
    }
}
