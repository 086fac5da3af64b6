/*
 * Balance data for a module, serializable to XML as moduleBalance and to MessagePack with member
 * names as keys. Duration, cooldown, power and both activation prices are nullable, so a missing
 * element leaves them null rather than zero.
 */
using System.Xml.Serialization;
using MessagePack;

namespace BattleMechs.Client.Message.balance
{
	[XmlType("moduleBalance")]
	[MessagePackObject(true)]
	public class ModuleBalance
	{
		[XmlElement("name")]
		public string Name;
		[XmlElement("description")]
		public string Description;
		[XmlElement("typeId")]
		public string TypeId;
		[XmlElement("level")]
		public int Level;
		[XmlElement("rank")]
		public int Rank;
		[XmlElement("duration")]
		public float? Duration;
		[XmlElement("cooldown")]
		public float? Cooldown;
		[XmlElement("power")]
		public float? Power;
		[XmlElement("slotType")]
		public string SlotType;
		[XmlElement("activationPriceHard")]
		public int? ActivationPriceHard;
		[XmlElement("activationPriceModuleCharge")]
		public int? ActivationPriceModuleCharge;
	}
}
