/*
 * XML-only pair of unwrapped string lists, buff ids and active buff ids, with each id as its own
 * element.
 */
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message.Buff
{
    [XmlType("shownBuffs")]
    public class ShownBuffs
    {
        [XmlElement("buffIds")] public Collection<string> BuffIds;
        [XmlElement("activeBuffIds")] public Collection<string> ActiveBuffIds;
    }
}
