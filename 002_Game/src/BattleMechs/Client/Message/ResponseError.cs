using System.Xml.Serialization;

namespace BattleMechs.Client.Message
{
	/// <summary>
	/// XmlRoot on an enum names the element when serialized alone; member names are the XML text,
	/// so renaming a member changes the wire value.
	/// </summary>
	[XmlRoot("store")]
	public enum Store {
		APPLE,

		GOOGLE,

		/// <summary>
		/// UNDEFINED is not the default; a default Store value is APPLE.
		/// </summary>
		UNDEFINED,

		GooglePlay
	}
	
	[XmlRoot("upgradeType")]
	public enum UpgradeType {
		MECH,
		
		EQUIPMENT,
		
		SYSTEM,

		MODULE,

		WEAPON,

		BODY
	}
}
