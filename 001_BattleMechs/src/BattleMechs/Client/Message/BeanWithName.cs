/*
 * Holds a single name; unlike the int and long wrappers it derives from no message base and uses
 * XmlRoot rather than XmlType.
 */
using ProtoBuf;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message
{
    [ProtoContract]
    [XmlRoot("beanWithName")]
    public class BeanWithName
    {
        [ProtoMember(1)]
        public string name;

        public BeanWithName()
        {
        }

        public BeanWithName(string name)
            : this()
        {
            this.name = name;
        }
    }
}
