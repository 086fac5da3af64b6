/*
 * Holds one static list of server mech type entries, set by SetServerMechTypes, and answers shop
 * queries from it by building MechFullInfo objects. GetShopMechs and GetUnlockedMechs keep only
 * level 1 entries flagged inShop whose built info is valid, while GetTopMech finds the highest
 * level for a type and rank.
 */
using System.Collections.Generic;
using BattleMechs.Client.Message;

public class ShopMechsService 
{
  /// <summary>
  /// Static, so every call shares the last list passed to SetServerMechTypes; it stays null until
  /// then.
  /// </summary>
  private static List<MechFullTypeMessage> _serverMechTypes;

  public ShopMechsService()
  {
  }

  public static List<MechFullTypeMessage> GetServerMechTypes()
  {
    return _serverMechTypes;
  }

  public static MechFullTypeMessage GetMechFullTypeMessage(string typeId, int level, int rank)
  {
    // Returns null when no entry matches the id, level and rank; on a null list the Find call
    // throws.
    return _serverMechTypes.Find(mt => mt.id == typeId && mt.level == level  && mt.rank == rank);
  }

  public static void SetServerMechTypes(List<MechFullTypeMessage> serverMechTypes)  
  {
    _serverMechTypes = serverMechTypes;
  }

  /// <summary> Возвращает информацию о мехе минимального уровня с соответствующим rank. </summary>
  public static MechFullInfo GetStartMech(string id, int rank, string skindId) 
  {
    // Built directly at level 1 without consulting the server list.
    return new MechFullInfo(id, 1, rank, skindId);
  }

  /// <summary> Возвращает информацию о мехе максимального уровня с соответствующим rank. </summary>
  public static MechFullInfo GetTopMech(string id, int rank, string skindId) 
  {
    int maxLevel = 0;
    MechFullTypeMessage topLevelMech = null;

    foreach (var mechFullType in _serverMechTypes) 
	{
      // The strict comparison keeps the first of equal levels. For example, levels 1, 3 and 2 for
      // one id and rank select 3; no match returns null.
      if (mechFullType.id == id && mechFullType.rank == rank && mechFullType.level > maxLevel) 
	  {
        topLevelMech = mechFullType;
        maxLevel = mechFullType.level;
      }
    }
    return topLevelMech != null ? new MechFullInfo(topLevelMech.id, topLevelMech.level, topLevelMech.rank, skindId) : null;
  }  
  
  /// <summary> Возвращает список механоидов полного состава, доступных для продажи в магазине. </summary>
  public static List<MechFullInfo> GetShopMechs() 
  {
    List<MechFullInfo> shopMechs = new List<MechFullInfo>();

    if (_serverMechTypes != null) 
	{
      foreach (var mechFullType in _serverMechTypes) 
	  {
        // Only the level 1 rank 1 entry of each shop mech is listed.
        if (!mechFullType.inShop || mechFullType.level != 1 || mechFullType.rank != 1) 
		{
          continue;
        }

        var mechInfo = new MechFullInfo(mechFullType.id, mechFullType.level, mechFullType.rank, mechFullType.skin);
        if (mechInfo.IsValid) 
		{
          shopMechs.Add(mechInfo);
        }
      }
    }

    return shopMechs;
  }
  
  /// <summary> 
  /// Возвращает список механоидов полного состава, доступных для продажи в магазине, 
  /// минимальный уровень игрока которых равен указанному уровню. 
  /// </summary>  
	public static List<MechFullInfo> GetUnlockedMechs(int newLevel) 
	{
	  var unlockedMechs = new List<MechFullInfo>();

	  if (_serverMechTypes != null)
	  {
        foreach (var mechFullType in _serverMechTypes)
		{
          // Rank is not filtered here, but each match is built at rank 1.
          if (!mechFullType.inShop || mechFullType.level != 1 || mechFullType.minPlayerLevel != newLevel)
		  {
            continue;
          }

          var mechInfo = new MechFullInfo(mechFullType.id, 1, 1, mechFullType.skin);
          if (mechInfo.IsValid)
		  {
            unlockedMechs.Add(mechInfo);
          }
        }
	  }

    return unlockedMechs;
  }
}
