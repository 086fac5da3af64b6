/*
 * Id-with-type message plus a mech slot number.
 */
using System.Xml.Serialization;
using MessagePack;

namespace BattleMechs.Client.Message
{
    [XmlType("mechItemMessage")]
    [MessagePackObject(true)]
    public class MechItemMessage : IdWithType
    {
        [XmlElement("mechSlot")]
        public int MechSlot;
    }
}
