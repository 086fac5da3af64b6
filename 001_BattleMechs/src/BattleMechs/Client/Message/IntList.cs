using System.Collections.Generic;
using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message
{
    /// <summary>
    /// Wraps an int array as repeated "ints" elements, with the XML type name "intListMessage".
    /// </summary>
    [XmlType("intListMessage")]
    [ProtoContract]
    public class IntList
    {
        [ProtoMember(1)]
        [XmlElement]
        public int[] ints;

        public IntList()
        {
        }

        /// <summary>
        /// Copies the list into a new array; a null argument throws at ToArray.
        /// </summary>
        public IntList(List<int> ints)
        {
            this.ints = ints.ToArray();
        }
    }
}
