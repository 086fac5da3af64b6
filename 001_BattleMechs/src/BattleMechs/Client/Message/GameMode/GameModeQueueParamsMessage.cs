/*
 * Top-level game mode configuration. The queues, default queues and modes lists each appear in XML
 * as repeated elements.
 */
using MessagePack;
using System.Xml.Serialization;
namespace BattleMechs.Client.Message.GameMode
{
	[MessagePackObject(true)]
	[XmlType("gameModeQueueParamsMessage")]
	public class GameModeQueueParamsMessage
	{
			
		[XmlElement("queues")]
		public System.Collections.Generic.List<BattleMechs.Client.Message.GameMode.GameModeQueueParams> Queues;
			
		/// <summary>
		/// Same element type as Queues, but kept as a separate list with its own XML name.
		/// </summary>
		[XmlElement("defaultQueues")]
		public System.Collections.Generic.List<BattleMechs.Client.Message.GameMode.GameModeQueueParams> DefaultQueues;
			
		[XmlElement("modes")]
		public System.Collections.Generic.List<BattleMechs.Client.Message.GameMode.GameModeParams> Modes;
		[XmlElement("squadsAvailableInSkirmish")]
		public bool SquadsAvailableInSkirmish;
	}
}
