/*
 * Builds one equipment item's shop, garage and upgrade data by combining server records with
 * components read from the item's client prefab. Both constructors set TypeId, Level and Rank and
 * then call UpdateInternalFields, which looks up the server type, the balance data and the prefab
 * components for those three keys. Most properties try balance or server-record values first, then
 * fall back to the server type table or the prefab components, and finally to a neutral default.
 * The upgrade and navigation methods build new instances for neighbouring levels or ranks. The
 * sale methods check a fixed sequence of conditions and return the first one that blocks selling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using BattleMechs.Client.Game;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.balance;
using Game.Common;
using Game.Core;
using Game.Damage;
using Game.Equipment;
using Game.Garage;
using Game.Localization;
using Game.Utils;
using Game.Utils.Extensions;
using Game.Weapon;
using BattleMechs.Client.Game.Localization;
using Game.Audio;
using Game.Resource;
using Scripts.Utils;
using Equipment = BattleMechs.Client.Message.Equipment;

/// <summary>
/// Holds keys (TypeId, Level, Rank) plus cached lookups derived from them; any change to the keys
/// must be followed by UpdateInternalFields or the cached data describes the old item.
/// </summary>
public class EquipmentFullInfo : AbstractFullInfo, IUpgradableItem, ISellableItem, IHaveCommonInfo, IEquippableItem, IHaveTags, IHaveStats, IHaveName {
    private EquipmentFullInfo() {}
    
    /// <summary>
    /// EquipmentFullInfo, построенный по ходу игры. При этом даже не равный серверному EquipmentFullInfo. 
    /// </summary>
    public EquipmentFullInfo(string equipTypeId, int equipLevel = 1, int rank = 1) {
        // No server record is kept, so Id is empty and IsNew is true; all three keys are set
        // before UpdateInternalFields because every lookup there uses them.
        TypeId = equipTypeId;
        Level = equipLevel;

        Rank = rank;

        UpdateInternalFields();
    }

    /// <summary>
    /// Takes type, level, rank and balance name from the server record, so the instance reflects an
    /// owned item.
    /// </summary>
    public EquipmentFullInfo(Equipment serverEquipment) {
        SetServerData(serverEquipment);
    }

    /// <summary>
    /// Record costs and times belong to the record's own level and rank. A clone built from a
    /// level-3 record but viewed at level 4 gets false here, and its costs come from the level-4
    /// server type instead.
    /// </summary>
    private bool IsActualServerInfo {
        get {
            return _serverEquipmentInfo != null &&
                   _serverEquipmentInfo.level == Level &&
                   _serverEquipmentInfo.rank == Rank;
        }
    }

    /// <summary>
    /// Can be called again to refresh an existing instance; it overwrites the keys and then
    /// rebuilds every derived field.
    /// </summary>
    public void SetServerData(Equipment serverEquipment) {
        _serverEquipmentInfo = serverEquipment;
        TypeId = _serverEquipmentInfo.itemId;
		Rank = _serverEquipmentInfo.rank;
		Level = _serverEquipmentInfo.level;

	    BalanceName = _serverEquipmentInfo.BalanceName;

        UpdateInternalFields();
    }

    /// <summary>
    /// An empty Id makes IsEquipped false and is the value passed to the sale lookup.
    /// </summary>
    public override string Id { get { return _serverEquipmentInfo != null ? _serverEquipmentInfo.id : string.Empty; } }

	public enum EquipmentDisplayType {
		CommonWeapon = 0,
		Shield = 1,
		EnergyShield = 2
	};

    /// <summary>
    /// The energy-shield component is tested first, so a prefab carrying both shield components
    /// reports EnergyShield.
    /// </summary>
    public EquipmentDisplayType displayType {
        get {
            if (_shieldSource != null)
                return EquipmentDisplayType.EnergyShield;

            if (_damageController != null)
                return EquipmentDisplayType.Shield;

            return EquipmentDisplayType.CommonWeapon;
        }
    }

    /// <summary>
    /// The stored response feeds UpgradeRestTimeSec, the skip cost and the sale check for an
    /// upgrade in progress.
    /// </summary>
    public void SetUpgrade(UpgradeResponse upgradeInfo) {
        _serverUpgradeInfo = upgradeInfo;
    }


	#region Aggregated
	// Начало агрегации серверных данных
	
	
	/// <summary>
	/// Получить баланс
	/// </summary>
	public EquipBalance GetBalance() {
		return _serverBalance;
	}

	/// <summary>
	/// Имя экипировки
	/// </summary>
	public override string Name {
		get {
			// The server name is returned as is, while a server description below is passed
			// through Localization first.
			if (_serverBalance != null && !string.IsNullOrEmpty(_serverBalance.Name)) {
				return _serverBalance.Name;
			}

			return _clientEquipmentInfo != null ? Localization.GetText(_clientEquipmentInfo.GetEquipmentName()) : string.Empty;
		}
	}

	/// <summary>
	/// Описание экипировки
	/// </summary>
	public string Description {
		get {
			if (_serverBalance != null && !string.IsNullOrEmpty(_serverBalance.Description)) {
				return Localization.GetText(_serverBalance.Description);
			}

			return _clientEquipmentInfo != null ? Localization.GetText(_clientEquipmentInfo.GetEquipmentDesc()) : string.Empty;
		}
	}
		
	
	/// <summary>
	/// Clone relies on this to decide whether a built neighbour exists; a level or rank missing
	/// from either source yields false.
	/// </summary>
	public bool IsValid {
		get {
			return _clientEquipmentInfo != null && _serverType != null;
		}
	}

	public string AbilityUpgradeType {
		get {
			// Returns null, not an empty string, when the balance has no upgrade type.
			if (_serverBalance != null && !_serverBalance.UpgradeType.IsNullOrEmpty()) {
				return _serverBalance.UpgradeType;
			}
			return null;
		}
	}

	/// <summary>
	/// Маскимальные хп щита
	/// </summary>
	public int ShieldHp {
		get {
			if (_serverBalance != null) {
				// A balance value counts only when it is positive; a null or zero value falls
				// through to the prefab energy shield, then to the DamageController. For example,
				// a null ShieldHp and a MaxHp of 250.7 return 250 after the int cast.
				if ((_serverBalance.ShieldHp ?? 0) > 0) {
					return _serverBalance.ShieldHp ?? 0;
				}
			}

			if (_shieldSource != null) {
				return (int)_shieldSource.MaxHp;
			}

			if (_damageController != null) {
				return (int)_damageController.maxHP;
			}

			return 0;
		}
	}
		
		
	/// <summary>
	/// Восстановление хп щита 
	/// </summary>
	public float ShieldRegenRate {
		get {
			if (_serverBalance != null) {
				// Same rule as ShieldHp: only a positive balance regen wins, otherwise the energy
				// shield's restore rate or 0.
				if ((_serverBalance.ShieldRegen ?? 0) > 0) {
					return _serverBalance.ShieldRegen ?? 0;
				}
			}

			return _shieldSource != null ? _shieldSource.RestoreRate : 0;
		}
	}

	/// <summary>
	/// Вид воздействия на меха
	/// </summary>
	public EffectKind EffectKind {
		get {
			// Without balance data the result is EffectKind.None.
			return (EffectKind)(_serverBalance != null ? (byte) _serverBalance.EffectKind : (byte) EffectKind.None);
		}
	}

	/// <summary>
	/// Шанс возникновения эффекта 
	/// </summary>
	public float EffectChance {
		get {
			return _serverBalance != null ? (float) _serverBalance.EffectStats.EffectChance.Value : 0f;
		}
	}

	/// <summary>
	/// Продолжительность воздействия на меха
	/// </summary>
	public float EffectDuration {
		get {
			return _serverBalance != null ? (float) _serverBalance.EffectStats.EffectDuration : 0f;
		}
	}

	/// <summary>
	/// Значение воздействия на меха
	/// </summary>
	public float EffectValue {
		get {
			return _serverBalance != null ? (float) _serverBalance.EffectValue : 0f;
		}
	}
	
	/// <summary>
	/// Возвращает битовую маску слотов (мехов) которым может быть установлен. 
	/// </summary>
	public int GetSlotFlags() {
		// Whenever balance data exists its mask is used, even if it is zero; the prefab's suit
		// flags are read only when there is no balance.
		if (_serverBalance != null) {
			return _serverBalance.FlagBitmask;
		}

		return (int)(_clientEquipmentInfo != null ? _clientEquipmentInfo.GetSuitFlags() : EquipmentFlags.None);
	}
	
	/// <summary>
	/// Новая экипировка
	/// </summary>
	public bool IsNew {
		// True for any instance without a server record, including clones built from TypeId alone.
		get { return _serverEquipmentInfo == null; }
	}

	/// <summary>
	/// Показывает отображаемый уровень экипировки
	/// </summary>
	public int DisplayLevel {
		get {
			return _serverType != null ? _serverType.displayLevel : Level;
		}
	}
	
	/// <summary>
	/// Номер слота, в который установлен объект
	/// </summary>
	private int SlotNumber {
		// -1 stands for "not in a slot" whenever there is no server record.
		get { return _serverEquipmentInfo != null ? _serverEquipmentInfo.slotNumber : -1; }
	}
	
	/// <summary>
	/// Объект установлен на меха
	/// </summary>
	public bool IsEquipped {
		get {
			// Requires both a slot index and a server Id, so instances built from TypeId are never
			// reported as equipped.
			return SlotNumber >= 0 && !string.IsNullOrEmpty(Id);
		}
	}
	
	/// <summary>
	/// Проверяет возможность экипровки к меху по слоту
	/// </summary>
	public bool IsEquipable(int slotFlags) {
		int equipmentFlags = GetSlotFlags();
		return IsEquipSuitSlotFlags(equipmentFlags, slotFlags);
	}

	/// <summary>
	/// Для каждого типа слота должен быть совпадающий флаг с типом экипируемого предмета (полезной нагрузки, оружия) - Снаряда или мюона оружия, защиты - щит слоеный или энергетический, и модификаций, влияющих на параметры мехов.
	/// </summary>
	private static bool IsEquipSuitSlotFlags(int equipmentFlags, int slotFlags) {
		// The shared bits must include at least one suit bit, one protection bit and one weapon
		// bit. If item and slot share only weapon bits, matchesSuitFlag is 0 and the item is
		// rejected.
		int matchesFlag = equipmentFlags & slotFlags;
		if (matchesFlag == 0) {
			return false;
		}

		int matchesSuitFlag = matchesFlag & ((int)EquipmentFlags.AllSuit);
		int matchesProtectionFlag = matchesFlag & ((int)EquipmentFlags.AllProtection);
		int matchesWeaponFlag = matchesFlag & ((int)EquipmentFlags.AllWeapon);
		return (matchesSuitFlag != 0) && (matchesProtectionFlag != 0) && (matchesWeaponFlag != 0);
	}
	
	/// <summary>
	/// Cтоимость апгрейда в SC
	/// </summary>
	public int UpgradeSCCost {
		get {
			// The record's cost is used only while it matches the viewed level and rank; otherwise
			// the type table for those keys is used, and 0 if neither exists.
			if (_serverEquipmentInfo != null && IsActualServerInfo) {
				return _serverEquipmentInfo.softUpgradeCost;
			}

			return _serverType != null ? _serverType.softUpgradeCost : 0;
		}
	}
	
	/// <summary>
	/// Стоимость апгрейда в HC
	/// </summary>
	public int UpgradeHCCost {
		get {
			if (_serverEquipmentInfo != null && IsActualServerInfo) {
				return _serverEquipmentInfo.hardUpgradeCost;
			}

			return _serverType != null ? _serverType.hardUpgradeCost : 0;
		}
	}

	/// <summary>
	/// Fallback used by GetUpgradeSkipHCCost once no upgrade time remains.
	/// </summary>
	private int upgradeSkipHCCost {
		get { return _serverUpgradeInfo != null ? _serverUpgradeInfo.skipHardCost : 0; }
	}
	
	/// <summary>
	/// Стоимость ускорения апгрейда 
	/// </summary>
	public int FastUpgradeHCCost {
		get {
			if (_serverEquipmentInfo != null && IsActualServerInfo)
				return _serverEquipmentInfo.hardFastUpgradeCost;

			return (_serverType != null) ? _serverType.hardFastUpgradeCost : 0;
		}
	}
	
	/// <summary>
	/// Стоимость ускореиня апгрейда при горяяаче
	/// </summary>
	public int FastUpgradeHCCostRush {
		get {
			if (_serverEquipmentInfo != null && IsActualServerInfo)
				return _serverEquipmentInfo.RushHardFastUpgradeCost;

			// Without a matching record, the rush variant returns the same type-table fast cost as
			// FastUpgradeHCCost.
			return (_serverType != null) ? _serverType.hardFastUpgradeCost : 0;
		}
	}
	
	/// <summary>
	/// Время улучшения
	/// </summary>
	public float UpgradeTime {
		get {
			// The rush switch is read on every call. It affects only the record branch, because
			// the type-table fallback has a single upgrade time.
			var bIsUpgradeRushEnabled = MenuContext.UpgradeService.UpgradeRushEnabled;
			if (_serverEquipmentInfo != null && IsActualServerInfo)
				return bIsUpgradeRushEnabled ? _serverEquipmentInfo.RushUpgradeTime : _serverEquipmentInfo.upgradeTime;

			return (_serverType != null) ? _serverType.upgradeTime : 0;
		}
	}
	
	public float UpgradeTimeWithoutRush {
		get {
			if (_serverEquipmentInfo != null && IsActualServerInfo)
				return _serverEquipmentInfo.upgradeTime;

			return (_serverType != null) ? _serverType.upgradeTime : 0;
		}
	}

	/// <summary>
	/// Минимальный уровень игрока для доступа к данной единице
	/// </summary>
	public int MinPlayerLevel {
		get {
			// Defaults to level 1 when the server type is unknown.
			return _serverType != null ? _serverType.minPlayerLevel : 1;
		}
	}

	/// <summary>
	/// Является ли найипредмет улучшаемым?
	/// </summary>
	public bool IsUpgradable {
		// A level step counts on its own, while a rank promotion counts only while item promotion
		// is enabled.
		get { return _hasUpgrade || (_hasPromote && PromotionUtils.IsItemPromotionEnabled); }
	}

	public bool NextUpgradeRank {
		get {
			// True at the last level of a rank, where the next step is a promotion to the
			// following rank.
			return IsUpgradable && _serverType != null && _serverType.NextUpgradeRank;
		}
	}


	public Price Cost {
		get {
			return new Price(_serverType);
		}
	}
	
	/// <summary>
	/// Лимит очков лиги для данного предмета
	/// </summary>
	public int LeagueScoreLimit {
		get { return _serverType != null ? _serverType.leagueScore : 0; }
	}

	public UpgradeType GetUpgradeType() {
		return UpgradeType.EQUIPMENT;
	}

	public Price GetUpgradeCost() {
		// Only the soft-currency component of the price is filled.
		return new Price(UpgradeSCCost, 0, 0, 0);
	}
	
	public Price GetUpgradeSkipCost() {
		return new Price(0, GetUpgradeSkipHCCost(), 0, 0);
	}

	public Price GetUpgradeFastCost() {
		// Picks the rush or normal fast cost from the same global switch that UpgradeTime reads.
		var bIsUpgradeRushEnabled = MenuContext.UpgradeService.UpgradeRushEnabled;
		var fCost = bIsUpgradeRushEnabled ? FastUpgradeHCCostRush : FastUpgradeHCCost;
		return new Price(0, fCost, 0, 0);
	}
	
	/// <summary>
	/// Стоимость ускорения в хард-валюте для улучшаемой экипировки
	/// </summary>
	public int GetUpgradeSkipHCCost() {
		// While upgrade time remains, the cost is computed from that time by UIUtils; otherwise
		// the server's stored skip cost, or 0, is used.
		float restTimeSec = UpgradeRestTimeSec;
		if (restTimeSec > 0) {
			return UIUtils.GetSkipUpgradeCost(restTimeSec);
		}

		return upgradeSkipHCCost;
	}
	
	public float UpgradeRestTimeSec {
		get { return ServerTimeUtils.GetUpgradeRestTime(_serverUpgradeInfo); }
	}

	/// <summary>
	/// Level and Rank are set by the initializer after SetServerData has already run, so
	/// UpdateInternalFields is called again to redo the lookups for the new keys. When the clone is
	/// invalid, for example beyond the last level, this instance is returned instead.
	/// </summary>
	public IUpgradableItem Clone(int level, int rank) {
		var itemInfo = _serverEquipmentInfo != null ? new EquipmentFullInfo(_serverEquipmentInfo) {
			Level = level,
			Rank = rank
		} : new EquipmentFullInfo(TypeId, level, rank);
		itemInfo.UpdateInternalFields();
		_serverEquipmentInfo = Player.equipment.GetServerEquipment(Id);

		return itemInfo.IsValid ? itemInfo : this;
	}

	public IUpgradableItem CloneNextLevel() {
		// At a rank's last level the next item is rank+1's starting equipment; otherwise it is the
		// same rank one level higher.
		if (NextUpgradeRank) {
			_serverEquipmentInfo = Player.equipment.GetServerEquipment(Id);
			return EquipmentAdapter.GetStartEquipment(TypeId, Rank + 1);
		}

		return Clone(Level + 1, Rank);
	}

	public IUpgradableItem ClonePrevLevel() {
		// Level 1 steps back to the top level of the previous rank; any other level steps down one
		// level within the same rank.
		if (Level == 1) {
			_serverEquipmentInfo = Player.equipment.GetServerEquipment(Id);
			return EquipmentAdapter.GetTopEquipment(TypeId, Rank - 1);
		}

		return Clone(Level - 1, Rank);
	}

	#endregion

	#region SaleMethods

	/// <summary>
	/// Стоимость продажи
	/// </summary>
	public Price SaleCost {
		get {
			// Uses the record's sell price in its own currency when the record matches; otherwise
			// the type's soft sell price; otherwise an empty price.
			var price = new Price();

			if (_serverEquipmentInfo != null && IsActualServerInfo) {
				var serverPrice = (CurrencyCount) _serverEquipmentInfo.SellPrice;
				price.Money.Add(serverPrice.CurrencyType, serverPrice.Count);
			} else if (_serverType != null) {
				price.Money.Add(Price.CurrencyType.SOFT, _serverType.sellSoftPrice);
			}
			
			return price;
		}
	}

	/// <summary>
	/// Можно ли продать предмет
	/// </summary>
	public bool CanBeSold {
		get { return CanBeSoldError == ResponseError.NO_ERROR; }
	}

	public ResponseError CanBeSoldError {
		get {
			// The checks run in a fixed order and the first failure is returned: market
			// availability, the global sale switch, an upgrade in progress, equipped state, then a
			// free compatible slot.
			if (SaleController.FindSellable(UpgradeType.EQUIPMENT, Id) == null) {
				return ResponseError.ITEM_UNAVAILABLE_MARKET;
			}

			if (!Player.serverCustomParamsData.itemsSaleEnabled) {
				return ResponseError.ITEM_SALE_NOT_ALLOWED;
			}

			if (_serverUpgradeInfo != null && UpgradeRestTimeSec > 0) {
				return ResponseError.ITEM_UPGRADED;
			}

			if (IsEquipped) {
				return ResponseError.ITEM_SALE_NOT_ALLOWED;
			}

			// Проверяем, есть ли на мехах свободные слоты, в которые можно экипировать разобранный предмет. 
			var mechOnSuitList = Player.garage.GetMechsFullInfos();
			for (int i = 0; i < mechOnSuitList.Count; i++) {
				var mechInfo = mechOnSuitList[i];
				if (!mechInfo.IsFullyEquippedWeapon && mechInfo.GarageSlotIndex >= 0) {
					for (int index = 0; index < mechInfo.AvailableSlotsCount; index++) {
						if (IsEquipable((int)mechInfo.GetSlotFlags(index)) && mechInfo.GetEquipmentInSlot(index) == null) {
							return ResponseError.ITEM_CAN_BE_EQUIPPED;
						}
					}
				}
			}

			return ResponseError.NO_ERROR;
		}
	}


	#endregion
	
	#region Fields
	/// <summary>
	/// Every field below except _serverEquipmentInfo and _serverUpgradeInfo is filled by
	/// UpdateInternalFields from TypeId, Level and Rank.
	/// </summary>
	private BattleMechs.Client.Message.balance.EquipBalance _serverBalance;
	private EquipmentConfigurator _configurator;

	private IWeapon _weaponInfo;
	private EquipmentFullTypeMessage _serverType;
	private Equipment _serverEquipmentInfo;
	private UpgradeResponse _serverUpgradeInfo;

	private IEquipmentInfo _clientEquipmentInfo;
	private DamageController _damageController;
	private EnergyShieldSource _shieldSource;

	private bool _hasUpgrade;
	private bool _hasPromote;
	#endregion

	#region Internal methods
	// Инициализация данных 

	private void UpdateInternalFields() {
		// Clears the prefab-derived references so an id without a prefab does not keep components
		// from the previous keys.
		_clientEquipmentInfo = null;
		_damageController = null;
		_shieldSource = null;
		_weaponInfo = null;

		_serverType = EquipmentAdapter.GetServerEquipmentType(TypeId, Level, Rank);
		_serverBalance = ApplicationContext.ServerBalanceService.GetEquipData(TypeId, Level, Rank);

		object rawPrefabObject = ResourceProvider<EquipmentConfigurator>.instance.GetPrefabObject(TypeId);
			
		var gameObject = rawPrefabObject as GameObject;
		if (gameObject != null) {
			_clientEquipmentInfo = gameObject.GetComponent<IEquipmentInfo>();
			_configurator = gameObject.GetComponent<EquipmentConfigurator>();
			_damageController = gameObject.GetComponent<DamageController>();
			_shieldSource = gameObject.GetComponent<EnergyShieldSource>();

			// Only the first IWeapon among the equipment's components is kept; the loop stops at
			// that match.
			var eq = Iface.FindIface<IEquipment>(gameObject);
			if (eq != null) {
				for (int i = 0; i < eq.components.count; i++) {
					_weaponInfo = eq.components[i] as IWeapon;
					if (_weaponInfo != null) {
						break;
					}
				}
			}
		}

		// Returning here leaves _hasUpgrade and _hasPromote at whatever values they already held.
		if (_serverType == null) {
			return;
		}
		// Exactly one branch can be true, chosen by NextUpgradeRank: either level+1 exists in the
		// same rank, or level 1 of rank+1 exists.
		_hasUpgrade = !_serverType.NextUpgradeRank && EquipmentAdapter.GetServerEquipmentType(TypeId, Level + 1, Rank) != null;
		_hasPromote = _serverType.NextUpgradeRank && EquipmentAdapter.GetServerEquipmentType(TypeId, 1, Rank + 1) != null;
	}

	public MechEquipment MakeClientMechEquipment() {
		// Returns null when the made object is not a MechEquipment; otherwise the server Id is
		// attached so the client object refers back to this item.
		var clientMechEquip = ResourceUtils.MakeEquipment(FullTypeId) as MechEquipment;

		if (clientMechEquip != null) {
			clientMechEquip.serverId = Id;
		}

		return clientMechEquip;
	}
	#endregion

	#region IHaveTags implementation
	public List<string> Tags {
		get {
			// A new empty list is returned when the server type is missing, so callers always get
			// a list.
			return _serverType != null ? _serverType.TagsList : new List<string>();
		}
	}
	#endregion

	#region IHaveStats implementation

	public List<ValueWithNameAndUnit> GetStats(bool isDetailed) {
		if (_serverType != null) {
			// The detailed flag switches between the expanded and preview parameter lists of the
			// server type.
			return isDetailed ? _serverType.ParamsInShopExpanded : _serverType.ParamsInShopPreview;
		}

		return new List<ValueWithNameAndUnit>();
	}

	#endregion
	
	#region Weapon stats
	
	public float GetMaxDamage()
	{
		// Order of sources: a parsable DamageUI string, then per-particle damage times particles
		// per shot, then configurator damage times projectile count, then weapon damage times a
		// multiplier. For example, 12 per particle and 5 particles give 60, while a null particle
		// count gives 0.
		if (_serverBalance != null) {
			float dUi;
			if (!string.IsNullOrEmpty(_serverBalance.DamageUI) && float.TryParse(_serverBalance.DamageUI, out dUi)) {
				return dUi;
			}

			if (_serverBalance.DamagePerParticle != null && _serverBalance.DamagePerParticle > 0) {
				return (_serverBalance.DamagePerParticle.GetValueOrDefault()*_serverBalance.ParticlesPerShot.GetValueOrDefault());
			}
		}

		if (_configurator != null) {
			return _configurator.damage * _configurator.projectilesCount;
		}

		if (_weaponInfo != null) {
			float multiplier = 1f;
			// ChargeParticleGun is tested first, so a weapon matching both types uses maxCharge as
			// the multiplier.
			if (_weaponInfo is ChargeParticleGun) {
                multiplier = (_weaponInfo as ChargeParticleGun).maxCharge;
			}
			else if (_weaponInfo is ParticleGun) {
                multiplier = (_weaponInfo as ParticleGun).numProjectilesPerShot;
			}

			return _weaponInfo.Damage * multiplier;
		}

		return 0f;
	}

	public float GetReloadTime() {
		if (_serverBalance != null) {
			float dUi;
			// Same priority as damage: a parsable ReloadUI string, then a positive ReloadInterval,
			// then the configurator, then a value derived from the weapon.
			if (!string.IsNullOrEmpty(_serverBalance.ReloadUI) && float.TryParse(_serverBalance.ReloadUI, out dUi)) {
				return dUi;
			}

			if (_serverBalance.ReloadInterval != null && _serverBalance.ReloadInterval > 0) {
				return (float) _serverBalance.ReloadInterval.Value;
			}
		}

		if (_configurator != null) {
			return _configurator.reloadTime;
		}

		if (_weaponInfo != null) {
			ShootingWeapon shootingWeapon = _weaponInfo as ShootingWeapon;
			if (shootingWeapon != null) {
				// Capacity 30, interval 2 and 10 rounds per interval give 30 * (2 / 10) = 6
				// seconds.
				float reloadTime = shootingWeapon.ammoCapacity*(shootingWeapon.reloadInterval/shootingWeapon.reloadAmmoPerInterval);
				return reloadTime;
			}
		}

		return 0f;
	}

	public float GetMaxRange()
	{
		// Range has no server source; the configurator wins, then a ShootingWeapon's maxRange,
		// otherwise 0.
		if (_configurator != null) {
			return _configurator.maxRange;
		}

		if (_weaponInfo != null) {
			ShootingWeapon shootingWeapon = _weaponInfo as ShootingWeapon;
			if (shootingWeapon != null) {
				return shootingWeapon.maxRange;
			}
		}

		return 0f;
	}

	#endregion
}
