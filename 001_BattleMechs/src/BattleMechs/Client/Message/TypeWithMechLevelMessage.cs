/*
 * Adds minMechLevel. Its number 1 sits inside TypeMessage's subtype field 101, so it does not
 * clash with hardPrice.
 */
using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message
{
    [ProtoContract]
    [XmlType("typeWithMechLevelMessage")]
    public class TypeWithMechLevelMessage : TypeMessage
    {
        [ProtoMember(1)]
        public int minMechLevel;
    }
}
