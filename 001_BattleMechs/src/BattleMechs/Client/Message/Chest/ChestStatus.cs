/*
 * String values for AChestRewardMessage.Status. Each constant's value equals its name.
 */
using System.Xml.Serialization;
  
namespace BattleMechs.Client.Message.Chest;
  
	public class ChestStatus
	{
		public const string BLOCKED = "BLOCKED";
		public const string CURRENT = "CURRENT";
		public const string OPENED = "OPENED";
	}
