using System.Xml.Serialization;
using System.Collections.Generic;
using MessagePack;
                                                                         
namespace BattleMechs.Client.Message 
{
    /// <summary>
    /// One row of doubles; each number becomes its own "doubles" element, with no wrapping list
    /// element.
    /// </summary>
    [XmlType("doubleListMessage")]
    [MessagePack.MessagePackObject(true)]
    public class DoubleListMessage
    {
        [XmlElement(ElementName = "doubles")]
        public List<double> Doubles;
    }
}
