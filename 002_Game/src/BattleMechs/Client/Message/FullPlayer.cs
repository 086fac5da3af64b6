/*
 * Full player state: name, level with its current and next experience thresholds, both currencies,
 * hangar slot count with the next slot's prices, owned equipment, systems, mechs, upgrades and
 * done upgrades, auto repair, premium end time, free renames and a target-lock flag.
 */
using System;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message
{
	[XmlTypeAttribute(TypeName = "fullPlayer")]
	[Serializable]
	public class FullPlayer : BeanWithId
	{
		public String name;
		public int level;
		public int nextLevelThreshold;
		public int currentLevelThreshold;
		public int experience;
		public int hardMoney;
		/// <summary>
		/// softMoney is a long while hardMoney is an int, so the two currencies have different
		/// ranges.
		/// </summary>
		public long softMoney;
		public int hangarSlotsCount;
		public int nextHangarSlotSoftCost;
        public int nextHangarSlotHardCost;
		[XmlElement]
		public Collection<Equipment> equipment;
		[XmlElement]
		public Collection<PlayerSystem> systems;
		[XmlElement]
		public Collection<MechMessage> mechs;
		[XmlElement]
        public Collection<UpgradeResponse> upgrades;
		[XmlElement]
        public Collection<DoneUpgrade> doneUpgrades;
		public bool autoRepair;
		public long premiumUntil;
		public int freeRenames;
        public bool showLockChangeTarget;
	}
}
