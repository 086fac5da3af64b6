/*
 * Wraps one mech for the menus, built from a bare type id, level and rank, from a server mech
 * message, or as a copy of another instance. UpdateInternalFields resolves three sources from
 * TypeId, Level and Rank: the shop type entry, the server balance entry and the local prefab's
 * IMechInfo component. Most getters prefer server data and fall back to the local prefab or shop
 * type values. The clone methods build neighbouring level or rank variants for upgrade previews.
 * The slot position map is built lazily from slot flags.
 */
using Game.Resource;
using System.Collections.Generic;
using BattleMechs.Client.Message.balance;
using GameUI;
using PS.Common.Extensions;
using Game;
using Game.Core;
using Game.Utils;
using Game.Modules;
using BattleMechs.Client.Message;
using UnityEngine;
using System;
using System.Collections;

public class MechFullInfo : AbstractFullInfo, IUpgradableItem, ISellableItem, IHaveCommonInfo, IHaveName
{
	public enum EquipmentSlotPosition
	{
		LeftTop,
		RightTop,
		Top,
		LeftBottom,
		RightBottom
	}

	public struct ModuleSlotInfo
	{
		public string SlotType;
		public int SlotNumber;
		public MechItemMessage Module;
		public int UnlockLevel;
	}

	private IMechInfo _localMechInfo;

	private MechBalance _serverBalance;

	private MechMessage _serverMechInfo;

	private MechFullTypeMessage _mechType;

	private UpgradeResponse _serverUpgradeInfo;

	private string _skinId;

	private int[] _equipmentSlotPositionsMap;

	private bool _hasUpgrade;

	private bool _hasPromote;

	private IUpgradableItem _upgradableItemImplementation;
	
	private MechFullInfo()
	{
	}

	/// <summary>
	/// TypeId, Rank and Level are set before UpdateInternalFields because all its lookups read
	/// them, and SkinId is set last because its setter builds the full skin id from TypeId.
	/// </summary>
	public MechFullInfo(string mechTypeId, int mechLevel = 1, int rank = 1, string mechSkinId = "")
    {
		base.TypeId = mechTypeId;
		base.Rank = rank;
		base.Level = mechLevel;
		UpdateInternalFields();
		SkinId = mechSkinId;
	}

	public MechFullInfo(MechMessage serverMech)
	{
		SetServerData(serverMech);
	}

	/// <summary>
	/// A source with a server message is rebuilt from that message, so the copy takes the message's
	/// level and rank. Otherwise the skin id is shortened here and expanded again by the SkinId
	/// setter.
	/// </summary>
	public MechFullInfo(MechFullInfo orig)
	{
		if (orig._serverMechInfo != null)
		{
			SetServerData(orig._serverMechInfo);
			return;
		}
		base.TypeId = orig.TypeId;
		base.Rank = orig.Rank;
		base.Level = orig.Level;
		UpdateInternalFields();
		SkinId = GetShortSkinId(orig.SkinId, orig.TypeId);
	}

    /// <summary>
    /// Per-level costs and times in the server message are used only while its level and rank still
    /// match this instance. A clone with a changed Level or Rank falls back to the shop type
    /// values.
    /// </summary>
    bool IsActualServerInfo
    {
        get { return _serverMechInfo != null && _serverMechInfo.level == Level && _serverMechInfo.rank == Rank; }
    }

	/// <summary>
	/// The message fields are copied into the base before UpdateInternalFields, which depends on
	/// TypeId, Level and Rank.
	/// </summary>
	public void SetServerData(MechMessage serverMech)
	{
		_serverMechInfo = serverMech;
		base.TypeId = _serverMechInfo.itemId;
		base.Rank = _serverMechInfo.rank;
		base.Level = _serverMechInfo.level;
		base.BalanceName = serverMech.BalanceName;
		UpdateInternalFields();
		SkinId = _serverMechInfo.skin;
	}

	public MechMessage ServerMechInfo
	{
		get
		{
			return _serverMechInfo;
		}
	}

	public override string Id
	{
		get
		{
			return _serverMechInfo != null ? _serverMechInfo.id : string.Empty;
		}
	}

	public string SkinId
	{
		get
		{
			return _skinId;
		}
		set
		{
			// A null or empty value is ignored, so the previous skin id stays.
			if (!string.IsNullOrEmpty(value))
			{
				_skinId = FullSkinId(TypeId, value);
			}
		}
	}

	public void SetUpgrade(UpgradeResponse upgrade)
	{
		_serverUpgradeInfo = upgrade;
	}

	public MechBalance GetBalance()
	{
		return _serverBalance;
	}

	public override string Name
	{
		get
		{
			// The server name is returned as stored, while the fallback model name goes through
			// localization.
			if (_serverBalance != null && !string.IsNullOrEmpty(_serverBalance.Name))
			{
				return _serverBalance.Name;
			}
			return (_localMechInfo == null) ? string.Empty : Game.Localization.Localization.GetText(_localMechInfo.GetModelName(), false);
		}
	}

	public string Description
	{
		get
		{
			if (_serverBalance != null && !string.IsNullOrEmpty(_serverBalance.Description))
			{
				return Game.Localization.Localization.GetText(_serverBalance.Description, false);
			}
			return (_localMechInfo == null) ? string.Empty : Game.Localization.Localization.GetText(_localMechInfo.GetModelDesc(), false);
		}
	}

	public float Speed
	{
		get
		{
			// Once a server balance entry exists, its value is returned even when it is zero; the
			// prefab is consulted only when there is no balance entry.
			if (_serverBalance != null)
			{
				return _serverBalance.MoveSpeed;
			}
			return (_localMechInfo == null) ? 0f : _localMechInfo.GetAverageSpeed();
		}
	}

	public int HealthPoints
	{
		get
		{
			if (_serverBalance != null)
			{
				return _serverBalance.HealthPoints;
			}
			return (_localMechInfo == null) ? 0 : ((int)_localMechInfo.GetMaxHP());
		}
	}

	public List<string> ModuleSlotsTypes
	{
		get
		{
			return (_serverBalance == null) ? null : _serverBalance.ModuleSlotTypes;
		}
	}

	public List<int> ModuleSlotUnlockLevels
	{
		get
		{
			return (_serverBalance == null) ? null : _serverBalance.ModuleSlotUnlockLevels;
		}
	}

	public List<MechItemMessage> Modules
	{
		get
		{
			// Without a server message an empty new list is returned on each call, so adding to it
			// changes nothing.
			return _serverMechInfo != null ? _serverMechInfo.Modules : new List<MechItemMessage>();
		}
	}

	public List<ModuleSlotInfo> GetModulesByType(ModuleSlotType slotType, bool isDefault = false)
	{
		List<ModuleSlotInfo> list = new List<ModuleSlotInfo>();
		List<ModuleSlotInfo> list2 = (!isDefault) ? ModuleSlots : ModuleSlotsDefault;
		using (List<ModuleSlotInfo>.Enumerator enumerator = list2.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				ModuleSlotInfo current = enumerator.Current;
				// Slot types are matched as strings against the enum member's name.
				if (string.Equals(current.SlotType, slotType.ToString()))
				{
					list.Add(current);
				}
			}
		}
		return list;
	}

	public List<MechItemMessage> DefaultModules
	{
		get
		{
			return (_mechType == null) ? null : _mechType.DefaultModules;
		}
	}

	public List<ModuleSlotInfo> ModuleSlots
	{
		get
		{
			return GetModuleSlots(Modules);
		}
	}

	public List<ModuleSlotInfo> ModuleSlotsDefault
	{
		get
		{
			return GetModuleSlots(DefaultModules);
		}
	}

	public string GetModuleSlotTypeByIndex(int index)
	{
		// Find returns a default struct when no slot has this number, so the result is then null
		// rather than an exception.
		return ModuleSlots.Find((ModuleSlotInfo x) => x.SlotNumber == index).SlotType;
	}

	/// <summary>
	/// Builds one entry per server slot type, in slot order. Module is the item whose MechSlot
	/// equals the index, or the default value when none is mounted there. ModuleSlotUnlockLevels is
	/// read with the same index, so it needs at least as many entries as ModuleSlotsTypes.
	/// </summary>
	private List<ModuleSlotInfo> GetModuleSlots(List<MechItemMessage> moduleList)
	{
		List<ModuleSlotInfo> list = new List<ModuleSlotInfo>();
		if (ModuleSlotsTypes.IsNullOrEmpty())
		{
			return list;
		}
		for (int i = 0; i < ModuleSlotsTypes.Count; i++)
		{
			string slotType = ModuleSlotsTypes[i];
			MechItemMessage module = moduleList.Find((MechItemMessage m) => m.MechSlot == i);
			int unlockLevel = ModuleSlotUnlockLevels[i];
			list.Add(new ModuleSlotInfo
			{
				SlotType = slotType,
				Module = module,
				SlotNumber = i,
				UnlockLevel = unlockLevel
			});
		}
		return list;
	}

	public string GetAbilityName()
	{
		if (_serverBalance != null && !string.IsNullOrEmpty(_serverBalance.AbilityKey))
		{
			return _serverBalance.AbilityKey;
		}
		return (_localMechInfo == null) ? string.Empty : _localMechInfo.GetAbilityName();
	}

	public string GetAbilityIcon()
	{
		if (_serverBalance != null && !string.IsNullOrEmpty(_serverBalance.AbilityIcon))
		{
			return _serverBalance.AbilityIcon;
		}
		return (_localMechInfo == null) ? string.Empty : _localMechInfo.GetAbilityIcon();
	}

	public bool IsValid
	{
		get
		{
			return _localMechInfo != null && _mechType != null;
		}
	}

	public EquipmentFlags GetSlotFlags(int slotIdx)
    {
		if (_serverBalance != null && _serverBalance.EquipSlotFlags != null)
		{
			// An index past the end of the server flag list yields no flags at all, which
			// GetPrimarySlotType then reports as SlotRegular.
			return (EquipmentFlags)((slotIdx >= _serverBalance.EquipSlotFlags.Count) ? 0 : _serverBalance.EquipSlotFlags[slotIdx]);
		}
		return (_localMechInfo == null) ? default(EquipmentFlags) : _localMechInfo.GetSlotFlags(slotIdx);
	}

	public EquipmentFlags GetPrimarySlotType(int slotIdx)
	{
		EquipmentFlags slotFlags = GetSlotFlags(slotIdx);
		return GetPrimarySlotType(slotFlags);
	}

	/// <summary>
	/// Checks run in priority order Heavy, Mid, Ability. For example, Heavy|Mid returns SlotHeavy,
	/// Ability alone returns SlotAbility, and no matching bit falls through to SlotRegular.
	/// </summary>
	public static EquipmentFlags GetPrimarySlotType(EquipmentFlags slotFlags)
	{
		if ((slotFlags & EquipmentFlags.SlotHeavy) != 0)
		{
			return EquipmentFlags.SlotHeavy;
		}
		if ((slotFlags & EquipmentFlags.SlotMid) != 0)
		{
			return EquipmentFlags.SlotMid;
		}
		if ((slotFlags & EquipmentFlags.SlotAbility) != 0)
		{
			return EquipmentFlags.SlotAbility;
		}
		return EquipmentFlags.SlotRegular;
	}

    public string NameColorized()
    {
        return PromotionUtils.GetRankNameColorizedString(Rank, Name);
    }

    public bool IsNew
    {
        get { return _serverMechInfo == null;  }
    }

    public int GarageSlotIndex
    {
        get
        {
            return _serverMechInfo != null ? _serverMechInfo.hangarSlot : -1;
        }
    }

    public bool IsFullyEquipped
    {
        get { return IsFullyEquippedWeapon && IsFullyEquippedModule; }
    }

    public bool IsFullyEquippedWeapon
	{
        // Only the number of slot entries is compared with AvailableSlotsCount, and there is no
        // check that each entry holds an item. With no server message the mech counts as not
        // equipped.
        get { return _serverMechInfo != null && _serverMechInfo.GetSlots() != null && !(_serverMechInfo.GetSlots().Count < AvailableSlotsCount); }
	}

    public bool IsFullyEquippedModule
    {
        // When the modules service is disabled, modules never block the fully equipped state.
        get { return !MenuContext.ModulesService.IsEnabled || (Modules != null && ModuleSlotsTypes != null && !(Modules.Count < ModuleSlotsTypes.Count)); }
    }

    public int AvailableSlotsCount
	{
		get
		{
            if (_serverBalance != null && _serverBalance.EquipSlotFlags != null)
			{
				return _serverBalance.EquipSlotFlags.Count;
			}
			return (_localMechInfo != null) ? _localMechInfo.GetSlotsCount() : 0;
        }
    }

    public EquipmentFullInfo GetEquipmentInSlot(int slotIdx)
    {
        if (_serverMechInfo != null)
        {
            foreach (SlotsKeyValuePair slotsKeyValuePair in _serverMechInfo.GetSlots())
            {
                // An entry with an empty typeId counts as an empty slot. Otherwise the item is
                // looked up by its instance id in the player's equipment.
                if (slotsKeyValuePair.key == slotIdx && !string.IsNullOrEmpty(slotsKeyValuePair.value.typeId))
                {
                    return Player.equipment.GetEquipmentById(slotsKeyValuePair.value.id);
                }
            }
        }
        return null;
    }

	public EquipmentFullInfo GetEquipmentForShop(int slotIdx)
	{
		if (_mechType == null || _mechType.DefaultEquipmentList.IsNullOrEmpty()) 
		{
			return null;
		}

		// Shop previews build a fresh item from the type's default equipment for this slot, using
		// its type id, level and rank, not an owned instance.
		var eqInSlot = _mechType.DefaultEquipmentList.Find (x => x.MechSlot == slotIdx);

		return eqInSlot == null ? null : new EquipmentFullInfo (eqInSlot.typeId, eqInSlot.level, eqInSlot.rank);
	}

    public List<SlotsKeyValuePair> MountedEquipmentAsSlotsKeyValuePair
    {
        get { return _serverMechInfo.GetSlots(); }
    }

    /// <summary>
    /// Edits the slot entries of the server message in place on the client only. If no entry has
    /// this key, nothing changes. Clearing nulls typeId and id but leaves level.
    /// </summary>
    public void LocalSetEquipmentInSlot(int slotIdx, EquipmentFullInfo item)
    {
        if (_serverMechInfo != null)
        {
            foreach (SlotsKeyValuePair slotsKeyValuePair in _serverMechInfo.GetSlots())
            {
                if (slotsKeyValuePair.key == slotIdx)
                {
                    if (item != null)
                    {
                        slotsKeyValuePair.value.typeId = item.TypeId;
                        slotsKeyValuePair.value.level = item.Level;
                        slotsKeyValuePair.value.id = item.Id;
                    }
                    else
                    {
                        slotsKeyValuePair.value.typeId = null;
                        slotsKeyValuePair.value.id = null;
                    }
                }
            }
        }
    }

	public Collection<string> AcquiredSkins
	{
		get
		{
			return (_serverMechInfo == null) ? null : _serverMechInfo.acquiredSkins;
		}
	}

	public Price Cost
	{
		get
		{
			return new Price(_mechType);
		}
	}

	public int LeagueScoreLimit
	{
		get
		{
			return (_mechType != null) ? _mechType.leagueScore : 0;
		}
	}

	public int UpgradeSCCost
	{
		get
		{
            if (_serverMechInfo != null && IsActualServerInfo)
			{
				return _serverMechInfo.softUpgradeCost;
			}
			return (_mechType != null) ? _mechType.softUpgradeCost : 0;
		}
	}

	public int UpgradeHCCost
	{
		get
		{
            if (_serverMechInfo != null && IsActualServerInfo)
			{
				return _serverMechInfo.hardUpgradeCost;
			}
			return (_mechType != null) ? _mechType.hardUpgradeCost : 0;
		}
	}

	public int FastUpgradeHCCost
	{
		get
		{
            if (_serverMechInfo != null && IsActualServerInfo)
			{
				return _serverMechInfo.hardFastUpgradeCost;
			}
			return (_mechType != null) ? _mechType.hardFastUpgradeCost : 0;
		}
	}
    
    public int FastUpgradeHCCostRush
    {
        get
        {
            if (_serverMechInfo != null && IsActualServerInfo)
            {
                return _serverMechInfo.RushHardFastUpgradeCost;
            }
            return (_mechType != null) ? _mechType.hardFastUpgradeCost : 0;
        }
    }

	public bool IsUpgrading
	{
		get
		{
			return UpgradeRestTimeSec > 0f;
		}
	}

	public float UpgradeTime
	{
		get
		{
            // With rush enabled and matching server info, the rush time replaces the normal one;
            // the shop type fallback has only one time.
            var isupgradeRushEnabled = MenuContext.UpgradeService.UpgradeRushEnabled;
			if (_serverMechInfo != null && IsActualServerInfo)
			{
				return isupgradeRushEnabled ? _serverMechInfo.RushUpgradeTime : _serverMechInfo.upgradeTime;
			}
			return (_mechType != null) ? _mechType.upgradeTime : 0;
		}
	}

	public float UpgradeTimeWithoutRush
	{
		get
		{
			if (_serverMechInfo != null && IsActualServerInfo)
			{
				return _serverMechInfo.upgradeTime;
			}
			return (_mechType != null) ? _mechType.upgradeTime : 0;
		}
	}

	public float UpgradeRestTimeSec
	{
		get
		{
			return (_serverUpgradeInfo == null) ? 0f : ServerTimeUtils.GetUpgradeRestTime(_serverUpgradeInfo);
		}
	}

	int UpgradeSkipHC
	{
		get
		{
			return (_serverUpgradeInfo == null) ? 0 : _serverUpgradeInfo.skipHardCost;
		}
	}

	public bool IsUpgradable
	{
		get
		{
			// Promotion to the next rank counts only while item promotion is enabled globally, but
			// a plain level-up always counts.
			return _hasUpgrade || (_hasPromote && PromotionUtils.IsItemPromotionEnabled);
		}
	}

	public bool NextUpgradeRank
	{
		get
		{
			return IsUpgradable && _mechType != null && _mechType.NextUpgradeRank;
		}
	}

	public List<SlotsKeyValuePair> DefaultEquipmentAsSlotsKeyValuePair
	{
		get { return _mechType.GetDefaultEquipments(); }
	}

	public int MinPlayerLevel
	{
		get { return _mechType == null ? 1 : _mechType.minPlayerLevel; }
	}

	public int DisplayLevel
	{
		get { return _mechType == null ? Level : _mechType.displayLevel; }
	}

	public bool IsPremium
	{
		get { return _mechType != null && _mechType.isPremium; }
	}

	public Price GetUpgradeCost()
	{
		return new Price(UpgradeSCCost, 0, 0, 0, null, null);
	}

	public Price GetUpgradeSkipCost()
	{
		return new Price(0, GetUpgradeSkipHCCost(), 0, 0, null, null);
	}

	public Price GetUpgradeFastCost()
	{
        var isupgradeRushEnabled = MenuContext.UpgradeService.UpgradeRushEnabled;
	    var cost = isupgradeRushEnabled ? FastUpgradeHCCostRush : FastUpgradeHCCost;
        return new Price(0, cost, 0, 0, null, null);
	}

	public int GetUpgradeSkipHCCost()
	{
		float upgradeRestTimeSec = UpgradeRestTimeSec;
		// While an upgrade is still running, the skip cost is computed from the remaining seconds.
		// Once that time is zero or less, the server's stored skipHardCost is returned, or 0
		// without upgrade info.
		return (upgradeRestTimeSec <= 0f) ? UpgradeSkipHC : UIUtils.GetSkipUpgradeCost(upgradeRestTimeSec);
	}

	/// <summary>
	/// The clone reuses this mech's server message, if any, then overrides Level and Rank.
	/// UpdateInternalFields has to run again because the balance and type lookups depend on both.
	/// If no prefab or type entry exists for the target level, this instance is returned instead.
	/// </summary>
	public IUpgradableItem Clone(int level, int rank)
	{
		var clone = new MechFullInfo(this) {
			Level = level,
			Rank = rank
		};
		clone.UpdateInternalFields();

		_serverMechInfo = Player.garage.GetMechById(Id);
		return clone.IsValid ? clone : this;
	}

	public IUpgradableItem CloneNextLevel()
	{
		// At a rank-up point the next step is the start mech of Rank + 1, not Level + 1 of the
		// same rank.
		if (NextUpgradeRank) {
			_serverMechInfo = Player.garage.GetMechById (Id);
			return ShopMechsService.GetStartMech (TypeId, Rank + 1, SkinId);
		} else {
			return Clone (Level + 1, Rank);
		}
	}

	public IUpgradableItem ClonePrevLevel()
	{
		// Level 1 is the bottom of a rank, so the previous step is the top mech of Rank - 1.
		if (Level == 1) {
			_serverMechInfo = Player.garage.GetMechById (Id);
			return ShopMechsService.GetTopMech (TypeId, Rank - 1, SkinId);
		} else {
			return Clone (Level - 1, Rank);
		}
	}

	/// <summary>
	/// Fills a five-entry map indexed like EquipmentSlotPosition (0 LeftTop, 1 RightTop, 2 Top, 3
	/// LeftBottom, 4 RightBottom), with -1 meaning no slot. Because of the null check it is built
	/// once per instance and is not rebuilt after Level or Rank change.
	/// </summary>
	private void FillEquipmentSlotPositionsMap()
	{
		if (_equipmentSlotPositionsMap != null || _localMechInfo == null)
		{
			return;
		}
		_equipmentSlotPositionsMap = new int[]
		{
			-1,
			-1,
			-1,
			-1,
			-1
		};
		int availableSlotsCount = AvailableSlotsCount;
		BitArray bitArray = new BitArray(availableSlotsCount, true);
		for (int i = 0; i < availableSlotsCount; i++)
		{
			EquipmentFlags slotFlags = GetSlotFlags(i);
			// Only slots with a Regular, Heavy or Mid flag take part, so ability slots are never
			// placed in the map.
			bitArray[i] = ((slotFlags & (EquipmentFlags.SlotRegular | EquipmentFlags.SlotHeavy | EquipmentFlags.SlotMid)) != 0);
		}
		// The first two left slots fill LeftTop and LeftBottom, and each is cleared from the bit
		// array so the right pass and the Top pass cannot reuse it. Example: left list [0,2] and
		// right list [1] give LeftTop 0, LeftBottom 2 and RightTop 1, while RightBottom stays -1.
		List<int> slotsByPos = GetSlotsByPos(EquipmentPositionsMap.Left, bitArray);
		if (slotsByPos.Count >= 1)
		{
			_equipmentSlotPositionsMap[0] = slotsByPos[0];
			bitArray[slotsByPos[0]] = false;
		}
		if (slotsByPos.Count >= 2)
		{
			_equipmentSlotPositionsMap[3] = slotsByPos[1];
			bitArray[slotsByPos[1]] = false;
		}
		List<int> slotsByPos2 = GetSlotsByPos(EquipmentPositionsMap.Right, bitArray);
		if (slotsByPos2.Count >= 1)
		{
			_equipmentSlotPositionsMap[1] = slotsByPos2[0];
			bitArray[slotsByPos2[0]] = false;
		}
		if (slotsByPos2.Count >= 2)
		{
			_equipmentSlotPositionsMap[4] = slotsByPos2[1];
			bitArray[slotsByPos2[1]] = false;
		}
		// Top takes the lowest slot index still set after both sides are assigned, or -1 if none
		// is left.
		int num = -1;
		for (int j = 0; j < bitArray.Count; j++)
		{
			if (bitArray[j])
			{
				num = j;
				break;
			}
		}
		_equipmentSlotPositionsMap[2] = num;
	}

	private EquipmentPositionsMap GetSlotPosFlag(int slotIdx)
	{
		// The server list wins only when it is present and non-empty. An out-of-range index then
		// gives None instead of falling back to the prefab.
		if (_serverBalance == null || _serverBalance.SlotPosFlags == null || _serverBalance.SlotPosFlags.Count == 0)
		{
			return (_localMechInfo == null) ? EquipmentPositionsMap.None : _localMechInfo.GetSlotPosFlag(slotIdx);
		}
		if (slotIdx >= 0 && slotIdx < _serverBalance.SlotPosFlags.Count)
		{
			return (EquipmentPositionsMap)_serverBalance.SlotPosFlags[slotIdx];
		}
		return EquipmentPositionsMap.None;
	}

	private List<int> GetSlotsByPos(EquipmentPositionsMap pos, BitArray allowedSlots)
	{
		List<int> list = new List<int>();
		int availableSlotsCount = AvailableSlotsCount;
		for (int i = 0; i < availableSlotsCount; i++)
		{
			if (allowedSlots[i] && (GetSlotPosFlag(i) & pos) != 0)
			{
				list.Add(i);
			}
		}
		// Slots are ordered by their whole position flag value, highest first, so that order
		// decides which slot becomes top and which bottom on a side.
		list.Sort((int a, int b) => GetSlotPosFlag(b).CompareTo(GetSlotPosFlag(a)));
		return list;
	}

	public int GetSlotIndex(EquipmentSlotPosition slotPosition)
	{
		FillEquipmentSlotPositionsMap();
		// Without local prefab info the map stays null and 0 is returned, not -1.
		return (_equipmentSlotPositionsMap != null) ? _equipmentSlotPositionsMap[(int)slotPosition] : 0;
	}

	public UpgradeType GetUpgradeType()
	{
		return UpgradeType.MECH;
	}

	public Price SaleCost
	{
		get
		{
			// The server sell price is preferred; otherwise the shop type's soft sell price is
			// used. With neither, the Price is empty.
			Price price = new Price();
			if (_serverMechInfo != null)
			{
				CurrencyCount sellPrice = _serverMechInfo.SellPrice;
				price.Money.Add(sellPrice.CurrencyType, sellPrice.Count);
			}
			else if (_mechType != null)
			{
				price.Money.Add(Price.CurrencyType.SOFT, _mechType.sellSoftPrice);
			}
			return price;
		}
	}
	public bool CanBeSold
	{
        get { return CanBeSoldError == ResponseError.NO_ERROR; }
	}

    public ResponseError CanBeSoldError
    {
        // Checks run in this order and the first failing one decides the returned error. NO_ERROR
        // comes only when every check passes.
        get
        {
            if (SaleController.FindSellable(UpgradeType.MECH, this.Id) == null)
            {
                return ResponseError.MECH_IS_FORBIDDEN;
            }
            if (!Player.serverCustomParamsData.itemsSaleEnabled)
            {
                return ResponseError.ITEMS_SALE_NOT_ENABLED;
            }
            if (UpgradeRestTimeSec > 0f)
            {
                return ResponseError.MECH_IS_UPGRADING;
            }
            if (this._serverMechInfo.hangarSlot > -1)
            {
                return ResponseError.ITEMS_SALE_NOT_ENABLED;
            }
            if (Player.garage.MechSlotsCount > MenuContext.GaragePresetsService.GetPresetMechsCount())
            {
                return ResponseError.ITEMS_HAS_HARD_UPGRADES;
            }
            return ResponseError.NO_ERROR;
        }
    }

    private void UpdateInternalFields()
	{
		// All three lookups are keyed by TypeId, Level and Rank, and the prefab lookup only by
		// TypeId. IsValid depends on the prefab and the type entry.
		_mechType = ShopMechsService.GetMechFullTypeMessage(TypeId, Level, Rank);
		_serverBalance = ApplicationContext.ServerBalanceService.GetMechData(TypeId, Level, Rank);
		GameObject gameObject = ResourceProvider<MechConfigurator>.instance.GetPrefabObject(TypeId) as GameObject;
		_localMechInfo = ((gameObject != null) ? gameObject.GetComponent<IMechInfo>() : null);
		// Without a type entry, _hasUpgrade and _hasPromote keep their earlier values.
		if (_mechType == null)
		{
			return;
		}
		// A mech has either a plain level-up or a promotion, never both, because NextUpgradeRank
		// decides which neighbour is probed: Level + 1 in the same rank, or level 1 of Rank + 1.
		_hasUpgrade = (!_mechType.NextUpgradeRank && ShopMechsService.GetMechFullTypeMessage(TypeId, Level + 1, Rank) != null);
		_hasPromote = (_mechType.NextUpgradeRank && ShopMechsService.GetMechFullTypeMessage(TypeId, 1, Rank + 1) != null);
	}

    public IResource CreateMech()
    {
        IResource result = null;
        // An owned mech is spawned from its server message. Otherwise it is spawned from the type
        // with the shop's default equipment, and when TypeId is empty no spawn happens and null is
        // returned.
        if (_serverMechInfo != null)
        {
            result = HangarMechFactory.SpawnMech(_serverMechInfo);
            return result;
        }
        if (!string.IsNullOrEmpty(base.TypeId))
        {
            List<SlotsKeyValuePair> defaultEquipments = (this._mechType != null) ? this.DefaultEquipmentAsSlotsKeyValuePair : null;
            result = HangarMechFactory.SpawnMech(this, defaultEquipments);
        }
        return result;
    }

    public HangarMechResourceHolder CreateMechAsync()
    {
        HangarMechResourceHolder result = null;
        if (_serverMechInfo != null)
        {
            result = HangarMechFactory.SpawnMechAsync(_serverMechInfo);
            return result;
        }
        if (!string.IsNullOrEmpty(base.TypeId))
        {
            result = HangarMechFactory.SpawnMechAsync(FullTypeId, null, _mechType.GetDefaultEquipments());
        }
        return result;
    }
}
