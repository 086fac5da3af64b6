using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message
{
    /// <summary>
    /// An id and an int sent together, e.g. a chest type and how many to open.
    /// </summary>
    [ProtoContract]
    [XmlType("beanIdWithInt")]
    public class BeanIdWithInt
    {
        [ProtoMember(1)]
        public string id;

        [ProtoMember(2)]
        public int value;

        public BeanIdWithInt()
        {
        }

        public BeanIdWithInt(string id, int value)
        {
            this.id = id;
            this.value = value;
        }
    }
}
