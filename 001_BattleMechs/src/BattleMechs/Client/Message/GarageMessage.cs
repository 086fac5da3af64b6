using System.Xml.Serialization;
using ProtoBuf;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using MessagePack;
using BattleMechs.Client.Message.Festival;
using BattleMechs.Client.Message.Gacha;
using BattleMechs.Client.Message.Workshop;

namespace BattleMechs.Client.Message
{
    /// <summary>
    /// The main garage payload: the full player, time, client config, suggestion, reward, all item
    /// types, dron states, proposals, linked identities, products and notifications. Most members
    /// have protobuf tags. Festivals and WorkshopStatusMessage have none, so they travel only
    /// through XML and MessagePack. It also inherits BadgeResponseMessage's members and exposes its
    /// notifications through GetNotifications.
    /// </summary>
    [ProtoContract]
    [XmlType("garageMessage")]
    [MessagePack.MessagePackObject(true)]
    public class GarageMessage : BadgeResponseMessage, INotificationMessage
    {
        [ProtoMember(1)]
        public FullPlayer fullPlayer;
        
        [ProtoMember(2)]
        public TimeMessage timeMessage;
     
        [ProtoMember(4)]
        public CustomParamsMessage customParamsMessage;

        [ProtoMember(5)]
        public SuggestionMessage suggestionMessage;

        [ProtoMember(6)]
        public GarageReward garageReward;

        /// <summary>
        /// Nullable, so an absent value stays null and can be told apart from an explicit false.
        /// </summary>
        [ProtoMember(7)]
        public bool? showRateUs;

        [ProtoMember(8)]
        public bool useNewUpgradeUI;
		
		[ProtoMember(9)]
		public AllTypesMessage types;
		
		[ProtoMember(11)]
		public bool showAutorepair;

        [ProtoMember(12)]
        public string asianNYBillingGroup;

        [ProtoMember(13)]
        public long asianNYEndTime;

        [ProtoMember(14)]
        [XmlElement]
        public Collection<DronInfoMessage> dronInfoMessage;

        [ProtoMember(15)]
        [XmlElement]
        public Collection<ProposalMessage> proposals;

        /// <summary>
        /// Возвращает идентификаторы пользователей из собственных соц. сетей, привязанных к аккаунту игрока
        /// </summary>
        [ProtoMember(16)]
        [XmlElement]
        public Collection<Identity> identities;

        [ProtoMember(17)]
        public ProductListMessage products;

        /// <summary>
        /// The element name is set explicitly to "notifications", while the MessagePack key stays
        /// "Notifications".
        /// </summary>
        [ProtoMember(18)]
        [XmlElement(ElementName = "notifications")]
        public List<NotificationMessage> Notifications;

        [XmlElement("festivals")]
        public List<FestivalInfoMessage> Festivals;

        [XmlElement("workshopStatusMessage")]
        public WorkshopStatusMessage WorkshopStatusMessage;

        /// <summary>
        /// Returns the field itself rather than a copy, so changes made by callers show up in this
        /// message.
        /// </summary>
        public List<NotificationMessage> GetNotifications()
        {
            return Notifications;
        }
    }
}
