/*
 * XML-only buff record that extends BeanWithId with a classifier string, an amount and a new-buffs
 * count.
 */
using System.Xml.Serialization;

namespace BattleMechs.Client.Message.Buff
{
    [XmlType("storedBuff")]
    public class StoredBuff : BeanWithId
    {
        [XmlElement("classifier")]
        public string Classifier;

        [XmlElement("amount")]
        public int Amount;

        [XmlElement("newBuffs")]
        public int NewBuffs;
    }
}
