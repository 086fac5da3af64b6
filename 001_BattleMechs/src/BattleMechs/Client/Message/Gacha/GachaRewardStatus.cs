/*
 * String values for GachaRewardMessage.Status. Each value equals its constant's name.
 */
using System.Xml.Serialization;
  
namespace BattleMechs.Client.Message.Gacha;
  
	public class GachaRewardStatus
	{
		public const string DROPPED = "DROPPED";
		public const string EXCLUDED = "EXCLUDED";
		public const string AVAILABLE = "AVAILABLE";
	}
