/*
 * Effect stats for XML and MessagePack. Chance is nullable, so a missing value stays null, while a
 * missing duration or value reads as 0.
 */
using System.Xml.Serialization;
using MessagePack;

namespace BattleMechs.Client.Message.balance
{
    [XmlType("effectStatsMessage")]
    [MessagePackObject(true)]
    public class EffectStatsMessage
    {
        [XmlElement("effectChance")]
        public double? EffectChance;
        
        [XmlElement("effectDuration")]
        public double EffectDuration;
        
        [XmlElement("effectValue")]
        public double EffectValue;
    }
}
