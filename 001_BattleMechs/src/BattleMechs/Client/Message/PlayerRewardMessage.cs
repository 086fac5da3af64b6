/*
 * Carries reward results: soft, hard and rp counts, influence, premiumUntil, IdWithLong
 * collections for festival money, shards and buffs, gacha rewards and settings, an override
 * container and notifications. Capitalized fields get explicit lowerCamel XML element names.
 */
using BattleMechs.Client.Message.Gacha;
using BattleMechs.Client.Message.Gacha.Reward;
using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message
{
    [ProtoContract]
    [XmlType("playerRewardMessage")]
    public class PlayerRewardMessage : INotificationMessage
    {
        public long softCount;
        public int hardCount;
        public int rpCount;

        [XmlElement("influence")]
        public int Influence;

        public long premiumUntil;

        [XmlElement("festivalMoney")]
        public Collection<IdWithLong> FestivalMoney;

        [XmlElement("shards")]
        public Collection<IdWithLong> Shards;

        [XmlElement("buffs")]
        public Collection<IdWithLong> Buffs;

        [XmlElement]
        [System.Obsolete("Убрать после старта хелуина 17")]
        public Collection<RewardItemMessage> items;

        [XmlElement("rewards")]
        public Collection<GachaRewardMessage> Rewards;
        
        [System.Obsolete]
        [XmlElement]
        public ChestSettingsMessage chestSettingsMessage;
        
        [XmlElement]
        public PermaGachaBonusSettings permaGachaBonusSettings;

        /// <summary>
        /// Because the list has XmlElement, each NotificationMessage is its own notifications
        /// element, with no wrapper element around them.
        /// </summary>
        [XmlElement(ElementName = "notifications")]
        public System.Collections.Generic.List<NotificationMessage> Notifications;

        [XmlElement(ElementName = "overrideContainer")]
        public GachaContainerSettings OverrideContainer;

        /// <summary>
        /// Returns the Notifications field itself, not a copy. It is null when none were set, and
        /// changes made by the caller alter this message.
        /// </summary>
        public System.Collections.Generic.List<NotificationMessage> GetNotifications()
        {
            return Notifications;
        }
    }
}
