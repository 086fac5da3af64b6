/*
 * Balance data for a mech, read from XML under a mechBalance element and also serializable with
 * MessagePack using member names as keys. Every member is a public field. The list fields use
 * XmlElement, so each item appears as a repeated element of that name directly under mechBalance,
 * with no wrapper.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using MessagePack;

namespace BattleMechs.Client.Message.balance
{
	[XmlType("mechBalance")]
	[MessagePackObject(true)]
	public class MechBalance
	{
		[XmlElement("name")] public string Name;
		[XmlElement("description")] public string Description;
		[XmlElement("healthPoints")] public int HealthPoints;
		[XmlElement("typeId")] public string TypeId;
		[XmlElement("level")] public int Level;
		[XmlElement("displayLevel")] public int DisplayLevel;
		[XmlElement("rank")] public int Rank;
		[XmlElement("ability")] public string Ability;
		[XmlElement("abilityKey")] public string AbilityKey;
		[XmlElement("abilityIcon")] public string AbilityIcon;
		[XmlElement("speedScale")] public double SpeedScale;
		[XmlElement("moveSpeed")] public int MoveSpeed;
		[XmlElement("equipSlotFlags")] public List<int> EquipSlotFlags;
		[XmlElement("slotPosFlags")] public List<int> SlotPosFlags;
		[XmlElement("abilityTimers")] public List<int> AbilityTimers;
		[XmlElement("moduleSlotTypes")] public List<string> ModuleSlotTypes;
		[XmlElement("moduleSlotUnlockLevels")] public List<int> ModuleSlotUnlockLevels;
	}
}
