/*
 * String values for GachaRewardMessage.Rarity, four levels in all. Each equals its constant's
 * name.
 */
using System.Xml.Serialization;
  
namespace BattleMechs.Client.Message.Gacha.Reward;
  
public class ItemRarity
{
  public const string NORMAL = "NORMAL";
  public const string UNUSUAL = "UNUSUAL";
  public const string RARE = "RARE";
  public const string SELDOM = "SELDOM";
}
