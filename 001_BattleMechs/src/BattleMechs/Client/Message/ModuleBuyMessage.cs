/*
 * Wraps a single IdWithType, written under the XML element idWithType.
 */
using System.Xml.Serialization;

namespace BattleMechs.Client.Message
{
    [XmlType("moduleBuyMessage")]
    public class ModuleBuyMessage
    {
        [XmlElement(ElementName = "idWithType")]
        public IdWithType IdWithType;
    }
}
