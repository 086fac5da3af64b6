/*
 * Builds a client-side view of one module from three sources keyed by type id, level and rank: the
 * prototype from ModulesService, balance data from ServerBalanceService, and the player's module
 * message plus any pending upgrade response. Costs, timers and equip state read the player message
 * and fall back to the prototype or to sentinels such as -1 when it is absent.
 * UpdateUpgradableProperties decides whether the next step is a level-up or a rank promotion, and
 * ClonePrevLevel and CloneNextLevel build neighbouring entries from that. CanBeSoldError chains
 * the sale checks across SaleController, player settings and the garage mechs.
 */
using System.Collections.Generic;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.balance;
using Game.Core;
using Game.Localization;
using Game.Resource;

public class ModuleFullInfo : AbstractFullInfo, ISellableItem, IUpgradableItem, IHaveCommonInfo, IEquippableItem , IHaveTags, IHaveStats, IHaveName
{
  /// <summary>
  /// Set only in SetServerInfo, so a module built from a type id keeps it null.
  /// </summary>
  private string _id;
  private ModuleProtoMessage _prototype;
  private ModuleBalance _balance;
  private PlayerModuleMessage _serverInfo;
  private UpgradeResponse _serverUpgradeInfo;
  
  /// <summary>
  /// Mutually exclusive, because they test opposite values of the prototype's NextUpgradeRank flag.
  /// </summary>
  private bool _hasUpgrade;
  private bool _hasPromote;
    
  /// <summary>Конструктор на основании прототипа с сервера.</summary> 
  public ModuleFullInfo(ModuleProtoMessage message) 
  : this(message.id, message.level, message.rank) 
  {
  }

  /// <summary>Конструктор по идентификатору типа, уровню и рангу.</summary> 
  public ModuleFullInfo(string typeId, int level = 1, int rank = 1)
  {
    // These are assigned before UpdateInternalFields because every lookup keys on TypeId, Level
    // and Rank.
    TypeId = typeId;
    Rank = rank;
    Level = level;
    
    UpdateInternalFields();
  }

  /// <summary>Конструктор для модулей игрока.</summary> 
  public ModuleFullInfo(PlayerModuleMessage serverInfo) 
  {
    // A null message leaves every field at its default, so IsValid is false and the cost getters
    // return their fallbacks.
    if (serverInfo == null) 
	{
      return;
    }
    
    // Keeps the supplied message instead of calling UpdateServerInfo. It must run before the
    // lookups below because it sets TypeId, Level and Rank.
    SetServerInfo(serverInfo);
    UpdatePrototype();
    UpdateBalance();
    UpdateUpgradableProperties();
  }
  
  public override string Id {
    get { return _id; }
  }
  
  public Price SaleCost  
  {
    get
    {
      // The player's sell price wins, then the prototype's soft price; with neither, the Price
      // stays empty.
      var res = new Price();

      if (_serverInfo != null)
      {
        var sellPrice = (CurrencyCount) _serverInfo.SellPrice;
        res.Money.Add(sellPrice.CurrencyType, sellPrice.Count);
      } 
      else if (_prototype != null)
      {
        res.Money.Add(Price.CurrencyType.SOFT, _prototype.sellSoftPrice);
      }

      return res;
    }
  }

  public Price Cost {
    get {
      return new Price(_prototype); 
    }
  }
  
  public CurrencyCount ActivationCostCharge
  {
    get 
    {
      var charge = 0;
      // A missing balance or a missing price yields a zero count rather than null;
      // ActivationCostHard follows the same rule.
      if (_balance != null && _balance.ActivationPriceModuleCharge != null)
      {
        charge = (int) _balance.ActivationPriceModuleCharge;
      }
    
      return new CurrencyCount(Price.CurrencyType.MODULE_CHARGE, charge);
    }
  }
  
  public CurrencyCount ActivationCostHard
  {
    get 
    {
      var price = 0;
      if (_balance != null && _balance.ActivationPriceHard != null)
      {
        price = (int)_balance.ActivationPriceHard;
      }

      return new CurrencyCount(Price.CurrencyType.HARD, price);
    }
  }

  public int LeagueScoreLimit
  {
    get
    {
      return 0;
    }
  }
  
  public ModuleProtoMessage Proto 
  {
    get {
      return _prototype;
    }
  }

  public bool CanBeSold {
    get {
      return CanBeSoldError == ResponseError.NO_ERROR;
    }
  }
  
  public int DisplayLevel 
  {
    get {
      return Level; 
    } 
  }
  
  public int MinPlayerLevel {
    get {
      return _prototype != null ? _prototype.minPlayerLevel : 1;
    }
  }

  public bool IsUpgradable {
    get {
      return _hasUpgrade || (_hasPromote && Game.Utils.PromotionUtils.IsItemPromotionEnabled); 
    } 
  }
    
  public bool NextUpgradeRank { 
    get {
      // This can only be true at a promotion step that is enabled, since _hasUpgrade excludes a
      // flagged prototype.
      return IsUpgradable && 
          _prototype != null &&
          _prototype.NextUpgradeRank; 
    }
  }

  public float UpgradeTime {
    get 
    {
      // The rush flag is read on every call, so the result can change without the module being
      // rebuilt.
      var upgradeSkillsEffectEnabled = MenuContext.UpgradeService.UpgradeRushEnabled;
      if (_serverInfo != null) 
      {
        return upgradeSkillsEffectEnabled ? _serverInfo.RushUpgradeTime : _serverInfo.upgradeTime;
      } 
      return -1f;
    }
  }

  public float UpgradeTimeWithoutRush {
    get {
      if (_serverInfo != null)
      {
        return _serverInfo.upgradeTime;
      }
      return -1;
    }
  }

  public float UpgradeRestTimeSec {    
    get {
      return ServerTimeUtils.GetUpgradeRestTime(_serverUpgradeInfo);
    }
  }
  
  public int UpgradeSCCost {
    get {
      // -1 marks the absence of player data; the two hard-currency getters below use the same
      // sentinel.
      return _serverInfo != null ? _serverInfo.softUpgradeCost : -1;
    }
  }

  public int UpgradeHCCost {
    get {
      return _serverInfo != null ? _serverInfo.hardUpgradeCost : -1;
    }
  }
  
  public int FastUpgradeHCCost {
    get {
      return _serverInfo != null ? _serverInfo.hardFastUpgradeCost : -1;
    }
  }
  
  public string MechId {
    get {
      return _serverInfo != null ? _serverInfo.mechId : string.Empty;
    }
  }
  
  public bool IsValid {
    get {
      return _prototype != null;
    }
  }
  
  public int GetUpgradeSkipHCCost() {
    float upgradeRestTime = UpgradeRestTimeSec;
    // While an upgrade is running, the skip cost is recomputed from the remaining time; after
    // that, the server's skipHardCost is used, or 0 with no upgrade response.
    if (upgradeRestTime > 0) {
      return UIUtils.GetSkipUpgradeCost(upgradeRestTime);
    }
    
    return _serverUpgradeInfo != null ? _serverUpgradeInfo.skipHardCost : 0;
  }

  public Price GetUpgradeCost() {
    return new Price(UpgradeSCCost, 0, 0, 0);
  }

  public Price GetUpgradeSkipCost() {
    return new Price(0, GetUpgradeSkipHCCost(), 0, 0);
  }

  public Price GetUpgradeFastCost() {
    return new Price(0, FastUpgradeHCCost, 0, 0);
  }

  public UpgradeType GetUpgradeType() 
  {
    return UpgradeType.MODULE;  
  }
    
  public IUpgradableItem ClonePrevLevel() 
  {
    // Level 1 steps back across a rank boundary. For level 1 rank 3, this asks GetTopModule for
    // rank 2, while level 4 rank 2 becomes Clone(3, 2).
    var clone = Level == 1 ? MenuContext.ModulesService.GetTopModule(TypeId, Rank - 1) 
                                    : Clone(Level - 1, Rank);
    return clone; 
  } 
  
  public IUpgradableItem CloneNextLevel() 
  {
    // At a promotion step, level 5 rank 1 yields a new level 1 rank 2 entry built from the type
    // id; otherwise it becomes Clone(6, 1).
    var clone = NextUpgradeRank ? new ModuleFullInfo(TypeId, 1, Rank + 1) 
                                : Clone(Level + 1, Rank);
    return clone; 
  }
  
  private IUpgradableItem Clone(int level, int rank) 
  {
    // Starts from the player's message so the id carries over, then overrides level and rank.
    // UpdateInternalFields then reloads the proto, balance and flags for those values and
    // refetches server info by that id.
    var clone = new ModuleFullInfo(_serverInfo) {TypeId = TypeId, Level = level, Rank = rank};
    clone.UpdateInternalFields();
    // With no prototype for the requested level and rank, the current instance is returned
    // instead.
    return clone.IsValid ? clone : this;
  } 

  public void SetUpgrade(UpgradeResponse upgradeInfo) 
  {
    _serverUpgradeInfo = upgradeInfo;
  }

/// <summary> Проверка возможности продажи модуля. Возвращает ResponseError.NO_ERROR при успешной проверки.
/// </summary> 
  public ResponseError CanBeSoldError {
    get 
    {
      // The checks run in order and the first failure is reported: not in the shop, sales
      // disabled, upgrade running, equipped, then the garage scan.
      if (SaleController.FindSellable(UpgradeType.MODULE, Id) == null) 
	  {
        return ResponseError.MODULE_NOT_IN_SHOP;
      }
      
      if (!Player.serverCustomParamsData.itemsSaleEnabled) 
	  {
        return ResponseError.ITEM_SALE_NOT_ALLOWED;
      }

      // Only an unfinished upgrade blocks the sale; zero remaining time passes.
      if (_serverUpgradeInfo != null && UpgradeRestTimeSec > 0) 
	  {
        return ResponseError.ITEM_IS_UPGRADING;
      }

      if (IsEquipped) 
	  {
        return ResponseError.ITEM_IS_EQUIPPED;
      }

      var mechsFullInfo = Player.garage.GetMechsFullInfos();
      foreach (var mechFullInfo in mechsFullInfo) 
	  {
        // Mechs outside a garage slot, or with every module slot filled, are skipped.
        if (mechFullInfo.GarageSlotIndex < 0 || mechFullInfo.IsFullyEquippedModule) 
		{
          continue;
        }
        
        var modSlots = mechFullInfo.ModuleSlots;
        foreach (var modSlot in modSlots) 
		{
          // An unequipped module is still refused while any garage mech has an empty slot of the
          // same type.
          if (string.Equals(ModuleType, modSlot.SlotType) && modSlot.Module == null) 
		  {
            return ResponseError.MECH_NOT_FULLY_EQUIPPED;
          }
        }
      }

      return ResponseError.NO_ERROR;
    }
  }
  
  public override string Name {
    get { return _balance != null ? _balance.Name : string.Empty; }
  }
  
  public string Description {
    get { return _balance != null ? _balance.Description.GetText() : string.Empty; }
  }

  public string ModuleType {
    get { return _prototype != null ? _prototype.SlotType : string.Empty; }
  }

  /// <summary> Флаг, указывает на то, что модуль установлен на РобоМеханоида в слот. </summary> 
  public bool IsEquipped {
    get { 
      // Needs player data, a slot number of 0 or more and a non-empty mech id.
      return _serverInfo != null &&
          _serverInfo.slotNumber >= 0 && 
          !string.IsNullOrEmpty(_serverInfo.mechId);
    }
  }
  
  public bool IsNew {
    get {
      return _serverInfo == null;
    }
  }

  public List<string> Tags {
    get {
      return _prototype != null ? _prototype.TagsList : new List<string>();
    }
  }
  
  public List<ValueWithNameAndUnit> Stats {
    get {
      return _prototype != null ? _prototype.StatsList : new List<ValueWithNameAndUnit>();
    }
  }

  public bool IsModuleActive 
  {
    get {
      // This is an ordinal, case-sensitive comparison with the enum name.
      return string.Equals(ModuleType, ModuleSlotType.ACTIVE.ToString());
    }
  }

  private void FindUpgradeInfo() 
  {
    if (Player.serverPlayerData != null && Player.serverPlayerData.upgrades != null) 
	{
      // FindLast takes the last matching entry; with no match, the current upgrade response is
      // kept.
      var upgradeInfo = Player.serverPlayerData.upgrades.FindLast(u => u.itemId == Id);
      if (upgradeInfo != null)
      {
        SetUpgrade(upgradeInfo);
      }
    }
  }
  
  private void UpdatePrototype()
  {
    _prototype = MenuContext.ModulesService.GetProto(TypeId, Level, Rank);
  }
  
  private void UpdateBalance()
  {
    _balance = ApplicationContext.ServerBalanceService.GetModuleData(TypeId, Level, Rank);
  }
  
  private void UpdateServerInfo()
  {
    _serverInfo = MenuContext.ModulesService.GetModuleById(Id);
  }

  private void SetServerInfo(PlayerModuleMessage info)
  {
    _serverInfo = info;
    _id = _serverInfo.id;
    TypeId = _serverInfo.itemId;
    Rank = _serverInfo.rank;
    Level = _serverInfo.level;
  }

  private void UpdateInternalFields()
  {
    // The prototype must load before UpdateUpgradableProperties, which reads it.
    UpdatePrototype();
    UpdateBalance();
    UpdateServerInfo();  
    UpdateUpgradableProperties();
  }
  
  private void UpdateUpgradableProperties() 
  {
    // For example, level 3 rank 1 with the flag unset is upgradable only if a level 4 rank 1 proto
    // exists.
    _hasUpgrade = _prototype != null 
        && !_prototype.NextUpgradeRank
        && MenuContext.ModulesService.GetProto(TypeId, Level + 1, Rank) != null;
    
    _hasPromote = _prototype != null 
        && _prototype.NextUpgradeRank
        && MenuContext.ModulesService.GetProto(TypeId, 1, Rank + 1) != null;

    // This runs on every constructor path, so each one picks up a pending upgrade.
    FindUpgradeInfo();
  }

  public List<ValueWithNameAndUnit> GetStats(bool isDetailed)
  {
    return Stats;
  }
}
