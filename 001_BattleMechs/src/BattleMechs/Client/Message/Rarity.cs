using System.Xml.Serialization;

namespace BattleMechs.Client.Message
{
    /// <summary>
    /// How rare a reward is; Common is the default and colours like any rarity not listed.
    /// </summary>
    [XmlRoot("rarity")]
    public enum Rarity
    {
        Common,
        Uncommon,
        Rare,
        VeryRare
    }
}
