/*
 * Mech type data whose default equipment arrives in one of two shapes. The slot-keyed
 * defaultEquipments goes only through XML. The flat DefaultEquipmentList uses protobuf tag 3, XML,
 * and MessagePack by name. GetDefaultEquipments returns either shape as one slot-keyed list.
 * maxHealthPoints and DefaultModules have no protobuf tag.
 */
using BattleMechs.Client.Message;
using System.Xml.Serialization;
using System;
using System.Collections.Generic;

using ProtoBuf;
using MessagePack;

namespace BattleMechs.Client.Message
{
	[ProtoContract, MessagePackObject(true)]
    [XmlType("mechFullTypeMessage")]
	public class MechFullTypeMessage : FullTypeMessage {

		public int maxHealthPoints;
		[XmlArray("defaultEquipments"), XmlArrayItem("entry"), IgnoreMember]
        public List<SlotsKeyValuePair> defaultEquipments;
        [XmlElement("defaultModules")]
        public List<MechItemMessage> DefaultModules;
        [ProtoMember(3), XmlElement("defaultEquipmentList")]
        public List<MechItemMessage> DefaultEquipmentList;

        private List<SlotsKeyValuePair> _cachedSlots;
        /// <summary>
        /// Prefers defaultEquipments as is; otherwise it builds pairs keyed by Convert.ToInt32 of
        /// each item's MechSlot. The result is cached, so later edits to either field are not seen.
        /// With both fields null it returns null without caching, and a later call tries again.
        /// </summary>
        public List<SlotsKeyValuePair> GetDefaultEquipments() {
            if (_cachedSlots != null) {
                return _cachedSlots;
            }

            if (defaultEquipments != null) {
                _cachedSlots = defaultEquipments;
                return _cachedSlots;
            }
            if (DefaultEquipmentList != null) {
                _cachedSlots = new List<SlotsKeyValuePair>(DefaultEquipmentList.Count);
                foreach (var m in DefaultEquipmentList) {
                    _cachedSlots.Add(new SlotsKeyValuePair { key = Convert.ToInt32(m.MechSlot), value = m });
                }

                return _cachedSlots;
            }

            return _cachedSlots;
        }
	}
}
