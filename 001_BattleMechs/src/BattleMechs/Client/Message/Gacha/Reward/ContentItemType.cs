/*
 * String values for ContentItemInfo.Type: mechs, equipment, currency, premium, shards, modules and
 * buffs. Each value equals its constant's name.
 */
using System.Xml.Serialization;
  
namespace BattleMechs.Client.Message.Gacha.Reward;
  
	public class ContentItemType
	{
		public const string MECH = "MECH";
		public const string EQUIP = "EQUIP";
		public const string CURRENCY = "CURRENCY";
		public const string PREMIUM = "PREMIUM";
		public const string SHARD = "SHARD";
		public const string MODULE = "MODULE";
		public const string BUFF = "BUFF";
	}
