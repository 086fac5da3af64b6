/*
 * Wraps a list of strings for XML only.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message
{
    [XmlType("stringListMessage")]
    public class StringListMessage : AbstractMessage
    {
        /// <summary>
        /// Each string becomes its own strings element with no wrapper, so ["a","b"] is written as
        /// two strings elements.
        /// </summary>
        [XmlElement("strings")]
        public List<string> Strings;
    }
}
