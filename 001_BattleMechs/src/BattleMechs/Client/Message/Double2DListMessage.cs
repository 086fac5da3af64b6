using System.Xml.Serialization;
using System.Collections.Generic;
using MessagePack;
                                                                         
namespace BattleMechs.Client.Message 
{
    /// <summary>
    /// A two-dimensional table of doubles stored as rows, each row a DoubleListMessage. The rows
    /// appear as repeated "lists" elements in XML.
    /// </summary>
    [XmlType("double2DListMessage")]
    [MessagePack.MessagePackObject(true)]
    public class Double2DListMessage
    {
        [XmlElement(ElementName = "lists")]
        public List<DoubleListMessage> Lists;
    }
}
