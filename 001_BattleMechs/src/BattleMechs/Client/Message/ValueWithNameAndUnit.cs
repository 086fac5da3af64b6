/*
 * Holds a named value with a unit key, where the value may be an int, a double or a string.
 */
using MessagePack;

namespace BattleMechs.Client.Message
{
    [MessagePackObject(keyAsPropertyName: true)]
    public class ValueWithNameAndUnit
    {
        [System.Xml.Serialization.XmlElement(ElementName = "name")]
        public string Name;

        /// <summary>
        /// The nullable fields let a value be absent. Nothing here requires exactly one of the
        /// three to be set, so readers must check each.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "intValue")]
        public int? IntValue;

        [System.Xml.Serialization.XmlElement(ElementName = "doubleValue")]
        public double? DoubleValue;

        [System.Xml.Serialization.XmlElement(ElementName = "strValue")]
        public string StrValue;

        [System.Xml.Serialization.XmlElement(ElementName = "unitKey")]
        public string UnitKey;
    }
}
