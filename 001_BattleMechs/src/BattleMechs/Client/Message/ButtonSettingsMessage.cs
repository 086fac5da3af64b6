/*
 * Describes a configurable button through a display name, an internal link, an icon id and a term
 * key. Nested classes hold string constants named after the icon and link fields.
 */
using System.Xml.Serialization;
using MessagePack;

namespace BattleMechs.Client.Message
{
    [XmlType("buttonSettingsMessage")]
    [MessagePackObject(true)]
    public class ButtonSettingsMessage
    {
        [XmlElement("name")]
        public string Name;

        [XmlElement("internalLink")]
        public string InternalLink;

        [XmlElement("iconId")]
        public string IconId;

        [XmlElement("termKey")]
        public string TermKey;

        /// <summary>
        /// These are compared as plain strings, so values must match exactly; Gacha has the same
        /// text as InternalLinkConstants.Gacha.
        /// </summary>
        public static class IconIdConstants
        {
            public const string Gacha = "gacha";
        }

        /// <summary>
        /// Values use snake_case text, so FestivalGacha is "festival_gacha" and BattleMode is
        /// "battle_mode".
        /// </summary>
        public static class InternalLinkConstants
        {
            public const string Gacha = "gacha";
            public const string Lottery = "lottery";
            public const string QuestsDaily = "quests_daily";
            public const string QuestsBonus = "quests_bonus";
            public const string QuestsClan = "quests_clan";
            public const string Workshop = "workshop";
            public const string Offers = "offers";
            public const string Buffs = "buffs";
            public const string Clans = "clans";
            public const string BattleMode = "battle_mode";
            public const string Leagues = "leagues";
            public const string FestivalGacha = "festival_gacha";
        }
    }
}
