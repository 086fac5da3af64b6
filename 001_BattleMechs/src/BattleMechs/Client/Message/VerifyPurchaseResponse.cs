/*
 * Reports a purchase outcome. It holds totals and deltas for soft, hard, rp, module charge,
 * premium, exp, influence, festival money and shards, plus an honor delta. It also carries granted
 * items, drons, offer items, notifications, a quest list, video ad state, a transaction time and a
 * history key. Capitalized fields get explicit lowerCamel XML element names.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using BattleMechs.Client.Message.Offer.Reward;
using MessagePack;
using ProtoBuf;

namespace BattleMechs.Client.Message
{
    [ProtoContract]
    [XmlType(TypeName = "verifyPurchaseResponse")]
    [XmlRoot("verifyPurchaseResponse")]
    public class VerifyPurchaseResponse : INotificationMessage
    {
        public long softCount;
        public int hardCount;

        [XmlElement("moduleCharge")]
        public int ModuleCharge;

        public int rpCount;
        public int deltaSoft;
        public int deltaHard;

        [XmlElement("moduleChargeDelta")]
        public int ModuleChargeDelta;

        public int deltaRp;
        public long premiumUntil;
        public long premiumDelta;

        /// <summary>
        /// XML writes items as one items element with an entry per ItemsKeyValuePair, each pairing
        /// a key with its ProposalItemInfoMessage.
        /// </summary>
        [XmlArray("items")]
        [XmlArrayItem("entry")]
        public List<ItemsKeyValuePair> items;

        [XmlElement]
        public List<DronInfoMessage> drons;

        public int expCount;
        public int deltaExp;
        public long transactionTime;

        [XmlElement]
        public Collection<IdWithLong> festivalMoneyDelta;

        [XmlElement]
        public Collection<IdWithLong> festivalMoney;

        [XmlElement("shardsDelta")]
        public Collection<IdWithLong> ShardsDelta;

        [XmlElement("shards")]
        public Collection<IdWithLong> Shards;

        public string historyKey;
        public int influenceCount;
        public int deltaInfluence;

        [XmlElement("deltaHonor")]
        public int DeltaHonor;

        [XmlElement]
        public List<OfferRewardItemMessage> offerItems;

        [XmlElement(ElementName = "notifications")]
        public List<NotificationMessage> Notifications;
        
        [XmlElement]
        public QuestList questList;
        
        [XmlElement(ElementName = "videoAd")]
        public VideoAdStateMessage VideoAd;

        /// <summary>
        /// Returns the Notifications field itself, as PlayerRewardMessage does: it is null when
        /// none were set and is shared with the caller.
        /// </summary>
        public List<NotificationMessage> GetNotifications()
        {
            return Notifications;
        }
    }
}
