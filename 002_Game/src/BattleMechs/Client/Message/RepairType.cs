using System.Xml;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message {
    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute("repairType")]
    public enum RepairType {
        
        /// <remarks/>
        TIME,
        
        /// <remarks/>
        RESERVED,

        /// <remarks/>
        MONEY,
    }
}
