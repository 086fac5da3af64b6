/*
 * Extends the full type message with a module slot type, enabled-only and disabled lists, stats
 * and tags, plus an enum of tag icons.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using MessagePack;

namespace BattleMechs.Client.Message
{
    [XmlType("moduleProtoMessage")]
    [MessagePackObject(true)]
    public class ModuleProtoMessage : FullTypeMessage
    {
        [XmlElement(ElementName = "slotType")]
        public string SlotType;

        [XmlElement(ElementName = "enabledOnlyFor")]
        public Collection<string> EnabledOnlyFor;

        [XmlElement(ElementName = "disabledFor")]
        public Collection<string> DisabledFor;

        /// <summary>
        /// This is a plain List, not Collection; with XmlElement both kinds flatten to repeated
        /// elements.
        /// </summary>
        [XmlElement(ElementName = "statsList")]
        public List<ValueWithNameAndUnit> StatsList;

        [XmlElement(ElementName = "tagsList")]
        public Collection<string> TagsList;

        /// <summary>
        /// Values are numbered implicitly from Self = 0, so Allies is 1 and Charging is 13.
        /// Reordering the members changes these numbers.
        /// </summary>
        public enum ModuleStoreTagIcon
        {
            Self = 0,
            Allies,
            Enemies,
            Everyone,
            Defense,
            Attack,
            Manual,
            Team,
            Danger,
            Temporary,
            Permanent,
            Timeout,
            Chance,
            Charging
        }
    }
}
