/*
 * AChestRewardMessage with an added long Duration field.
 */
using System.Xml.Serialization;

namespace BattleMechs.Client.Message.Chest;

	[MessagePack.MessagePackObject(true)]
	public class ChestRewardMessage : AChestRewardMessage
	{
		[XmlElement("duration")]
		public long Duration;
	}
