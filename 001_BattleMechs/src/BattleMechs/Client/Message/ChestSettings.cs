/*
 * Obsolete wrappers that pair chest settings with a chest type, plus string constants for chest
 * type names.
 */
using ProtoBuf;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message
{
    [System.Obsolete]
    [ProtoContract]
    [XmlType("chestSettingsWithTypeList")]
    public class ChestSettingsWithTypeList : AllRewardMessage
    {
        /// <summary>
        /// XmlElement on the list writes each item as a repeated element with no wrapping element.
        /// </summary>
        [ProtoMember(1)]
        [XmlElement]
        public Collection<ChestSettingsWithTypeMessage> messages;
    }

    [System.Obsolete]
    [ProtoContract]
    [XmlType("chestSettingsWithTypeMessage")]
    public class ChestSettingsWithTypeMessage : AbstractMessage
    {
        [ProtoMember(1)]
        public ChestSettingsMessage settings;

        /// <summary>
        /// This is a plain string, so nothing here limits it to the ChestSettingsType values.
        /// </summary>
        [ProtoMember(2)]
        public string chestType;
    }

    public class ChestSettingsType
    {
        public const string BRONZE = "BRONZE";
        public const string SILVER = "SILVER";
        public const string GOLDEN = "GOLDEN";
        public const string BONUS = "BONUS";
    }
}
