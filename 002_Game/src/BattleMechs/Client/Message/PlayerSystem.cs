/*
 * One owned system: its item id and level and the mech and slot it is fitted to, plus the
 * inherited id.
 */
using System;
using System.Xml.Serialization;

namespace BattleMechs.Client.Message
{
	[XmlTypeAttribute(TypeName = "playerSystem")]
	[Serializable]
	public class PlayerSystem : BeanWithId
	{
		public string itemId;
        public int level;
        public string mechId;
        public int slotNumber;
    }
}
