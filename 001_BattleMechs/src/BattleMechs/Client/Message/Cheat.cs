/*
 * Request body carrying cheat values such as experience, currencies, premium time and feature
 * toggles. Each constructor fills only one group of fields and leaves the rest at their defaults
 * of zero, false or null.
 */
using System.Xml.Serialization;

namespace BattleMechs.Client.Message
{
    [XmlRoot("cheat")]
    public class Cheat
    {
        public int experience;
        public int hardCount;
        /// <summary>
        /// Untagged fields serialize under their C# names and tagged ones under the given lowercase
        /// names, so both styles produce camelCase elements.
        /// </summary>
        [XmlElement("softCount")]
        public long SoftCount;

        public long premiumDeltaMillis;

        public bool disableGameCenter;

        public bool killAll;

        public int rpCount;
        public int labCount;

        [XmlElement("moduleCharge")]
        public int ModuleCharge;
        [XmlElement("shards")]
        public Collection<IdWithLong> Shards;

        [XmlElement]
        public Collection<IdWithLong> festivalMoney;

        public int influenceCount;

        [XmlElement(ElementName = "openAllHangarPresets")]
        public bool OpenAllHangarPresets;

        [XmlElement(ElementName = "videoAd")]
        public int VideoAd;

        [XmlElement(ElementName="honor")]
        public int Honor;

        [XmlElement("store")]
        public Store Store;

        public Cheat()
        {
        }

        public Cheat(int exp, int hard, long soft, int rp, int lab)
        {
            experience = exp;
            hardCount = hard;
            SoftCount = soft;
            rpCount = rp;
            labCount = lab;
        }

        /// <summary>
        /// Sets only premiumDeltaMillis; every other field keeps its default.
        /// </summary>
        public Cheat(long millis)
        {
            premiumDeltaMillis = millis;
        }

        public Cheat(bool value)
        {
            disableGameCenter = value;
        }
    }
}
