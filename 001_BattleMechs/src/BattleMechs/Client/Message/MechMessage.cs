/*
 * State of one owned mech: item id, level, health, repair timing and cost, hangar slot, skins,
 * rank, sell price and equipped items. Equipment comes either as slot-keyed slots (protobuf tag 13
 * and XML, skipped by MessagePack) or as the flat EquipSlotList (tag 19). GetSlots merges both
 * into one slot-keyed list. presetIndex and Modules have no protobuf tag and travel only through
 * XML and MessagePack.
 */
using BattleMechs.Client.Message;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using System;
using ProtoBuf;
using MessagePack;

namespace BattleMechs.Client.Message
{
	[ProtoContract, MessagePackObject(true)]
    [XmlType("mechMessage")]
	public class MechMessage : UpgradableBean {
		[ProtoMember(1)]
		public string itemId;
		[ProtoMember(2)]
		public int level;
		[ProtoMember(3)]
		public int healthPoints;
		[ProtoMember(4)]
		public int maxHealthPoints;
		[ProtoMember(5)]
		public long repairTime;
		[ProtoMember(6)]
		public long freeRepairsUntilDate;
		[ProtoMember(7)]
		public int softRepairCost;
		[ProtoMember(8)]
		public int freeRepairs;
		[ProtoMember(9)]
		public int matchmakingLevel;
		public int presetIndex;
		[ProtoMember(10)]
		public int hangarSlot;
		[ProtoMember(11)]
		public int displayLevel;

        [ProtoMember(13), IgnoreMember, XmlArray("slots"), XmlArrayItem("entry")]
        public List<SlotsKeyValuePair> slots;

        [XmlElement(ElementName="modules")]
        public Collection<MechItemMessage> Modules;

		[ProtoMember(14)]
		public bool questInterest;
		[ProtoMember(15)]
		public string skin;
		[ProtoMember(16)]
		[XmlElement]
		public Collection<string> acquiredSkins;
        
        [ProtoMember(17)]
        public int rank;
        [ProtoMember(18), XmlElement("sellPrice")]
        public IdWithLong SellPrice;

        [ProtoMember(19), XmlElement("equipSlotList")]
        public List<MechItemMessage> EquipSlotList;

        private List<SlotsKeyValuePair> _cachedSlots;
        /// <summary>
        /// Checks the cache first, then slots, then builds pairs from EquipSlotList keyed by
        /// Convert.ToInt32 of MechSlot; for example, an item whose MechSlot converts to 2 gets key
        /// 2. When both fields are null it caches and returns an empty list, so callers never get
        /// null. A filled cache is never refreshed after the fields change.
        /// </summary>
        public List<SlotsKeyValuePair> GetSlots() {
            if (_cachedSlots != null) {
                return _cachedSlots;
            }

            if (slots != null) {
                _cachedSlots = slots;
                return _cachedSlots;
            }
            if (EquipSlotList != null) {
                _cachedSlots = new List<SlotsKeyValuePair>(EquipSlotList.Count);
                foreach (var m in EquipSlotList) {
                    _cachedSlots.Add(new SlotsKeyValuePair { key = Convert.ToInt32(m.MechSlot), value = m });
                }

                return _cachedSlots;
            }

            _cachedSlots = new List<SlotsKeyValuePair>(0);
            return _cachedSlots;
        }

	}
}
