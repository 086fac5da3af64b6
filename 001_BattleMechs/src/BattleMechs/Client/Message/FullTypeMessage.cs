using System.Xml.Serialization;
using ProtoBuf;
using System.Collections.ObjectModel;
using MessagePack;

namespace BattleMechs.Client.Message
{
    /// <summary>
    /// The base catalog description of an item type: level, prices in each currency, unlock and
    /// matchmaking levels, upgrade costs and time, display and shop flags, and sell price. It also
    /// has festival-money and shard price lists, league score, influence price and rank. Protobuf
    /// tags 1–21 and subtype tags 100–102 for the equipment, mech and system variants fix the wire
    /// format. NextUpgradeRank has no tag, so only XML and MessagePack carry it.
    /// </summary>
    [ProtoContract]
    [ProtoInclude(100, typeof(EquipmentFullTypeMessage))]
	[ProtoInclude(101, typeof(MechFullTypeMessage))]
	[ProtoInclude(102, typeof(SystemFullTypeMessage))]
    [MessagePack.MessagePackObject(true)]
    public class FullTypeMessage : BeanWithId
    {
        [ProtoMember(1)]
        public int level;

        /// <summary>
        /// The prices start at 0 explicitly, so an unpriced currency reads as zero rather than any
        /// other value.
        /// </summary>
        [ProtoMember(2)]
        public int hardPrice = 0;

        [ProtoMember(3)]
        public int softPrice = 0;

        [ProtoMember(4)]
        public int rpPrice = 0;
		
		[ProtoMember(5)]
		public int minPlayerLevel;
		
		[ProtoMember(6)]
		public int matchmakingLevel;
		
		[ProtoMember(7)]
		public int hardUpgradeCost;
		
		[ProtoMember(8)]
		public int softUpgradeCost;
		
		[ProtoMember(9)]
		public int rpUpgradeCost;
		
		[ProtoMember(10)]
		public int hardFastUpgradeCost;
		
		[ProtoMember(11)]
		public int upgradeTime;
		
		[ProtoMember(12)]
		public int displayLevel;
		
		[ProtoMember(13)]
		public bool isPremium;
		
		[ProtoMember(14)]
		public bool inShop;
		
		[ProtoMember(15)]
		public long sellSoftPrice;
		
		[ProtoMember(16)]
		public string skin;
		
		/// <summary>
		/// Prices in festival currencies as id and amount pairs; a bare XmlElement makes each pair
		/// a repeated fmPrice element.
		/// </summary>
		[ProtoMember(17)]
		[XmlElement]
		public Collection<IdWithLong> fmPrice;
        
        [ProtoMember(18)]
        public int leagueScore;

        [ProtoMember(19)]
        public int influencePrice;

        /// <summary>
        /// Цена в деталях задним числом
        /// </summary>
        [ProtoMember(20)]
        [XmlElement]
        public Collection<IdWithLong> shardPrice;

        [ProtoMember(21)]
        public int rank;

        [XmlElement("nextUpgradeRank")]
        public bool NextUpgradeRank;

    }
}
