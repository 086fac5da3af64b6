using System.Xml.Serialization;

namespace BattleMechs.Client.Message
{
	/// <summary>
	/// The community links the server's custom params name for the game's screens; null where none
	/// is sent, so the client's own link for the language stands.
	/// </summary>
	[XmlType("externalLinksMessage")]
	[MessagePack.MessagePackObject(true)]
	public class ExternalLinksMessage
	{
		[XmlElement("festivalLink")]
		public string festivalLink;
	}
}
