using System.Xml.Serialization;
using System.Collections.ObjectModel;
using MessagePack;
using BattleMechs.Client.Message.Chest;
using BattleMechs.Client.Message.DataTypes;

namespace BattleMechs.Client.Message
{
    /// <summary>
    /// Snapshot of the player's account: level and experience thresholds, hard, soft and rp
    /// balances, hangar slots and presets, owned equipment, modules and mechs, pending and finished
    /// upgrades, premium end time, inbox, league, festival and shard balances. GarageMessage
    /// carries it. Collection members marked with a bare XmlElement are flattened into repeated
    /// elements named after the field. The few PascalCase members get camelCase XML names but keep
    /// PascalCase MessagePack keys.
    /// </summary>
    [XmlType("fullPlayer")]
    [MessagePack.MessagePackObject(true)]
    public class FullPlayer : BeanWithId
    {
		
		public string name;
		
		public int level;
		
		public int nextLevelThreshold;
		
		public int currentLevelThreshold;
		
		public int experience;

        /// <summary>
        /// Бриллианты
        /// </summary>
        public int hardMoney = 0;

        /// <summary>
        /// Серебро
        /// </summary>
        public long softMoney;
		
		public int rpMoney;
		
		public int researchPoints;

        [XmlElement(ElementName = "hangarPresetsCount")]
        public int HangarPresetsCount;

        public int hangarSlotsCount;

        public int nextHangarSlotSoftCost;

        public int nextHangarSlotHardCost;

        [XmlElement]
        public Collection<Equipment> equipment;

        [XmlElement(ElementName = "modules")]
        public Collection<PlayerModuleMessage> Modules;

        [XmlElement]
        public Collection<MechMessage> mechs;
		
		/// <summary>
		/// Holds upgrades still in progress as UpgradeResponse items, while doneUpgrades lists
		/// finished ones as DoneUpgrade.
		/// </summary>
		[XmlElement]
		public Collection<UpgradeResponse> upgrades;
		
		[XmlElement]
		public Collection<DoneUpgrade> doneUpgrades;
		
		public bool autoRepair;
		
		/// <summary>
        /// До какого времени активен прем
        /// </summary>
		public long premiumUntil;
		
		public int freeRenames;
		
		[XmlElement]
		public Collection<InboxMessage> inboxMessages;
		
		public string tag;

        [XmlElement("countryFlag")]
        public string CountryFlag;
		
		[XmlElement]
		public Collection<string> helpdeskGroups;
		
		public int todayWins;
		
		public long nextNDayBonusTime;
		
		/// <summary>
		/// Festival currency balances as id and amount pairs, repeated without a wrapper element.
		/// </summary>
		[XmlElement]
		public Collection<IdWithLong> festivalMoney;

        public int leagueScores;

        public bool leagueSeasonQualified;

        public int influence;

        /// <summary>
        /// Наборы деталей
        /// </summary>
        [XmlElement("shards")]
        public Collection<IdWithLong> Shards;

        [XmlElement("battleChestInfoLite")]
        public BattleChestInfoLite BattleChestInfoLite;

        [XmlElement("moduleCharges")]
        public int ModuleCharges;
    }
}
