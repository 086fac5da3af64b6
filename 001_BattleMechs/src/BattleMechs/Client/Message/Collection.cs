/*
 * List subclass that only adds the XML type name "collection"; the capacity constructor reserves
 * space but adds no items.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message
{
    [XmlType("collection")]
    public class Collection<T> : List<T>
    {
        public Collection()
        {
        }

        public Collection(int capacity) : base(capacity)
        {
        }
    }
}
