/*
 * One game mode entry. The XML names are set explicitly, while MessagePack keys use the C# member
 * names as they stand.
 */
using MessagePack;
using System.Xml.Serialization;
namespace BattleMechs.Client.Message.GameMode
{
	[MessagePackObject(true)]
	[XmlType("gameModeParams")]
	public class GameModeParams
	{
		[XmlElement("mode")]
		public string Mode;
		[XmlElement("availableForSquadsInDefault")]
		public bool AvailableForSquadsInDefault;
	}
}
