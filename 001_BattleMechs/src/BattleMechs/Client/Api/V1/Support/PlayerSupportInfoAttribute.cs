/*
 * Key-value string pair; both fields are required in protobuf and are written as key and value
 * elements in XML.
 */
using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Api.V1.Support
{
	[ProtoContract]
    public class PlayerSupportInfoAttribute
    {
        public PlayerSupportInfoAttribute(string key, string value)
        {
            Key = key;
            Value = value;
        }

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor, so this one must stay.
        /// </summary>
        public PlayerSupportInfoAttribute()
        {
        }
        
        [ProtoMember(1, IsRequired = true)]
        [XmlElement("key")]
        public string Key { get; set; }
        
        [ProtoMember(2, IsRequired = true)]
        [XmlElement("value")]
        public string Value { get; set; }
    }
}
