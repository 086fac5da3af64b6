/*
 * Records one finished upgrade: its UpgradeType, the item's type and id, and a level.
 */
using System;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message
{
	[XmlTypeAttribute(TypeName = "doneUpgrade")]
	[Serializable]
	public class DoneUpgrade
	{
		public UpgradeType type;
        public string itemType;
        public string itemId;
        public int level;
    }
}
