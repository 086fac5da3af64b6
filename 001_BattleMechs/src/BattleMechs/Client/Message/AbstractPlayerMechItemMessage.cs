/*
 * Shared fields for a player's mech item message: item, level, mech, slot, ranks and sell price.
 * Untagged fields serialize under their own field names.
 */
using System.Xml.Serialization;

namespace BattleMechs.Client.Message
{
    public abstract class AbstractPlayerMechItemMessage : UpgradableBean
    {
        public string itemId;

        public int level;

        public string mechId;

        public int slotNumber;

        public int matchmakingLevel;

        public int displayLevel;

        public int rank;

        [XmlElement("sellPrice")]
        public IdWithLong SellPrice;
    }
}
