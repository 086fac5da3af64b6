/*
 * Player creation request: the inherited name plus the eulaChecked flag, written as an XML root.
 */
using System.Xml.Serialization;
namespace BattleMechs.Client.Message.Player
{
	[XmlRoot("createPlayerMessage")]
	public class CreatePlayerMessage : BeanWithName
	{
		[XmlElement("eulaChecked")]
		public bool EulaChecked;
	}
}
