/*
 * Holds player modules as repeated XML elements named "modules".
 */
using System.Xml.Serialization;

namespace BattleMechs.Client.Message
{
    [XmlType("modulesInfoMessage")]
    public class ModulesInfoMessage
    {
        [XmlElement(ElementName = "modules")]
        public Collection<PlayerModuleMessage> Modules;
    }
}
