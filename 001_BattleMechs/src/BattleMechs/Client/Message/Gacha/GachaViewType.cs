/*
 * String values for GachaContainerSettings.GachaViewType, three in all. Each value equals its
 * constant's name.
 */
using System.Xml.Serialization;
  
namespace BattleMechs.Client.Message.Gacha;
  
	public class GachaViewType
	{
		public const string WHEEL_OF_FORTUNE = "WHEEL_OF_FORTUNE";
		public const string CARDS = "CARDS";
		public const string FIXED_LIST_GACHA = "FIXED_LIST_GACHA";
	}
