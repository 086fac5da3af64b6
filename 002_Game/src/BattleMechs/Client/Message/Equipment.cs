/*
 * One owned equipment item: its item id and level, the mech and slot it sits in, and separate
 * matchmaking and display levels, on top of UpgradableBean's members.
 */
using System;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message
{
	[XmlTypeAttribute(TypeName = "equipment")]
	[Serializable]
	public class Equipment : UpgradableBean
	{
		public string itemId;
		public int level;
		public string mechId;
        public int slotNumber;
        public int matchmakingLevel;
        public int displayLevel;
    }
}
