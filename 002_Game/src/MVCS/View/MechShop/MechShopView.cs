using System.Collections.Generic;
using GameUI;
using MVCS.Model;
using MVCS.View.MechEquip;
using Solvovel.App.Components.Links.Common;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.signal.impl;

namespace MVCS.View.MechShop
{
	/// <summary>
	/// The robot shop screen (ChangeMech): the robots of the current tab (Depot or Shop) one at a
	/// time, the selected one's info, stats, slots and buttons. It only raises signals; the
	/// mediator acts on them. The list is ready once the screen shows; paging lands on the next or
	/// previous robot at once.
	/// </summary>
	public class MechShopView : ScreenPartView
	{
		[SerializeField] private ItemNameAndLevelBlock _info;
		[SerializeField] private BaseInfoPanel _stats;
		[SerializeField] private BaseInfoPanel _resists;
		[SerializeField] private Button _backButton;
		[SerializeField] private Button _nextMechButton;
		[SerializeField] private Button _prevMechButton;
		[SerializeField] private Button _infoButton;
		[SerializeField] private ShopActionButtonController _buyButton;
		[SerializeField] private Button _pickButton;
		[SerializeField] private Text _pickPreset;
		[SerializeField] private Button _mechViewButton;
		[SerializeField] private Button _sellButton;
		[SerializeField] private ShopActionButtonController _upgradeButton;
		[SerializeField] private Button _depotTab;
		[SerializeField] private Button _shopTab;
		[SerializeField] private ShardsGarageBlockPanel _shardsBlock;
		[SerializeField] private MechEquipmentsWidget _weaponsWidget;
		[SerializeField] private MechModulesWidget _modulesWidget;
		[SerializeField] private GameObject _controlsToHide;

		private const string BuyKey = "Buy";
		private const string NeedLevelKey = "NeedLvl";
		private const string UpgradeKey = "Upgrade";
		private const string PromoteKey = "feature/promote/rankup";

		public readonly Signal OnBackClick = new Signal();
		public readonly Signal OnNextMechClick = new Signal();
		public readonly Signal OnPrevMechClick = new Signal();
		public readonly Signal OnInfoClick = new Signal();
		public readonly Signal OnBuyClick = new Signal();
		public readonly Signal OnPickMechClick = new Signal();
		public readonly Signal OnMechViewClick = new Signal();
		public readonly Signal OnSellClick = new Signal();
		public readonly Signal OnUpgradeClick = new Signal();
		public readonly Signal<int, IUpgradableItem> OnEquipmentSlotClick = new Signal<int, IUpgradableItem>();
		public readonly Signal<int, IUpgradableItem> OnModuleSlotClick = new Signal<int, IUpgradableItem>();
		public readonly Signal<int> OnModeTabClick = new Signal<int>();
		public readonly Signal<int, MechFullInfo> OnMechWasSelected = new Signal<int, MechFullInfo>();
		public readonly Signal OnListDraggingStarted = new Signal();
		public readonly Signal OnListSnappingStarted = new Signal();
		public readonly Signal<int> OnListSnappingFinished = new Signal<int>();
		public readonly Signal OnMechListReady = new Signal();

		private readonly List<MechFullInfo> _mechs = new List<MechFullInfo>();
		private int _index;

		protected override void OnRegister()
		{
			base.OnRegister();

			_backButton.onClick.MapListener(OnBackClick.Dispatch).DisposeWith(this);
			_nextMechButton.onClick.MapListener(OnNextMechClick.Dispatch).DisposeWith(this);
			_prevMechButton.onClick.MapListener(OnPrevMechClick.Dispatch).DisposeWith(this);
			_infoButton.onClick.MapListener(OnInfoClick.Dispatch).DisposeWith(this);
			_buyButton.BaseButton.onClick.MapListener(OnBuyClick.Dispatch).DisposeWith(this);
			_pickButton.onClick.MapListener(OnPickMechClick.Dispatch).DisposeWith(this);
			_mechViewButton.onClick.MapListener(OnMechViewClick.Dispatch).DisposeWith(this);
			_sellButton.onClick.MapListener(OnSellClick.Dispatch).DisposeWith(this);
			_upgradeButton.BaseButton.onClick.MapListener(OnUpgradeClick.Dispatch).DisposeWith(this);
			_depotTab.onClick.MapListener(() => OnModeTabClick.Dispatch((int)MechShopMode.Depot)).DisposeWith(this);
			_shopTab.onClick.MapListener(() => OnModeTabClick.Dispatch((int)MechShopMode.Shop)).DisposeWith(this);
			_weaponsWidget.OnSelect.MapListener(x => OnEquipmentSlotClick.Dispatch(x.SlotIndex, x.Item)).DisposeWith(this);
			_modulesWidget.OnSelect.MapListener(x => OnModuleSlotClick.Dispatch(x.SlotIndex, x.Item)).DisposeWith(this);
		}

		/// <summary>
		/// The list is built as the screen shows.
		/// </summary>
		protected override void OnShowActions()
		{
			base.OnShowActions();
			OnMechListReady.Dispatch();
		}

		public void SetData(List<MechFullInfo> mechs)
		{
			_mechs.Clear();
			_mechs.AddRange(mechs);
		}

		public void SelectMech(MechFullInfo mech, int index)
		{
			_index = index;
			OnMechWasSelected.Dispatch(index, mech);
		}

		public void ScrollToSlot(int index)
		{
			_index = Mathf.Clamp(index, 0, Mathf.Max(0, _mechs.Count - 1));
		}

		/// <summary>
		/// Lands on the robot step places away (clamped to the list), as a snap would.
		/// </summary>
		public void SwitchMech(int step)
		{
			if (_mechs.Count == 0)
				return;
			OnListSnappingStarted.Dispatch();
			_index = Mathf.Clamp(_index + step, 0, _mechs.Count - 1);
			OnListSnappingFinished.Dispatch(_index);
		}

		/// <summary>
		/// The current tab's button is the one that can't be pressed; the upgrade button is only
		/// the Depot's (the mediator sets it there).
		/// </summary>
		public void SetMode(MechShopMode mode)
		{
			_shopTab.interactable = mode != MechShopMode.Shop;
			_depotTab.interactable = mode != MechShopMode.Depot;
			_upgradeButton.gameObject.SetActive(mode == MechShopMode.Depot);
		}

		/// <summary>
		/// Without robots to pick the Depot tab is locked.
		/// </summary>
		public void SetTabs(bool hasMechsInDepot)
		{
			_depotTab.gameObject.SetActive(hasMechsInDepot);
		}

		public void SetInfo(MechFullInfo mech)
		{
			_info.Set(mech);
		}

		public void SetStats(MechFullInfo mech)
		{
			_stats.Clear();
			_stats.Add("Health", UIUtils.GetStringForBigValues(mech.HealthPoints));
			_stats.Add("Speed", UIUtils.GetStringForBigValues(mech.Speed) + " " + Game.Localization.Localization.Localize("m/s"));
			string ability = mech.GetAbilityName();
			if (!string.IsNullOrEmpty(ability))
				_stats.Add(mech.GetAbilityIcon(), Game.Localization.Localization.Localize(ability));
		}

		public void SetResists(MechFullInfo mech, MechShopMode mode)
		{
			_resists.Clear();
		}

		/// <summary>
		/// A shop robot's slots only show its loadout; only the Depot's can be pressed to change.
		/// </summary>
		public void SetEquipmentAndModulesState(MechShopMode mode)
		{
			_weaponsWidget.SetDisabled(mode != MechShopMode.Depot);
			_modulesWidget.SetDisabled(mode != MechShopMode.Depot);
		}

		public void SetEquipment(MechFullInfo mech, MechShopMode mode)
		{
			_weaponsWidget.SetMech(mech, mode);
		}

		public void SetModules(MechFullInfo mech, MechShopMode mode)
		{
			_modulesWidget.SetMech(mech, mode);
		}

		/// <summary>
		/// A robot for sale whose price asks for shards shows how many the player holds.
		/// </summary>
		public void SetShardsBlock(MechFullInfo mech)
		{
			if (mech.IsNew)
				_shardsBlock.Setup(mech.Cost, mech.TypeId);
			else
				_shardsBlock.Disable();
		}

		/// <summary>
		/// A robot for sale shows its price (or the level it needs), an owned one the pick button.
		/// </summary>
		public void SetBuyButton(MechFullInfo mech)
		{
			_buyButton.gameObject.SetActive(mech.IsNew);
			_pickButton.gameObject.SetActive(!mech.IsNew);
			if (!mech.IsNew)
				return;
			if (mech.MinPlayerLevel > Player.level)
				_buyButton.SetToLockedState(string.Format(Game.Localization.Localization.GetText(NeedLevelKey), mech.MinPlayerLevel));
			else
				_buyButton.SetToPriceState(Game.Localization.Localization.GetText(BuyKey), mech.Cost);
		}

		/// <summary>
		/// Owned robots in the Depot can be sold.
		/// </summary>
		public void SetSellButton(MechFullInfo mech, MechShopMode mode)
		{
			_sellButton.gameObject.SetActive(mode == MechShopMode.Depot && !mech.IsNew);
		}

		/// <summary>
		/// The preset the robot stands in (numbered from 1); none for -1.
		/// </summary>
		public void SetPickButton(int presetIndex)
		{
			_pickPreset.TrySetText(presetIndex >= 0 ? (presetIndex + 1).ToString() : string.Empty);
		}

		public void SetPrevButton(bool isActive)
		{
			_prevMechButton.gameObject.SetActive(isActive);
		}

		public void SetNextButton(bool isActive)
		{
			_nextMechButton.gameObject.SetActive(isActive);
		}

		/// <summary>
		/// As the equip screen's: the skip timer, promotion, an upgrade gated by the player's level,
		/// else hidden.
		/// </summary>
		public void SetUpgradeButton(MechFullInfo mech)
		{
			_upgradeButton.gameObject.SetActive(true);
			if (Game.Core.MenuContext.UpgradeController.IsUpgrading(mech))
			{
				_upgradeButton.SetToTimerState(mech.GetUpgradeSkipHCCost(), Price.CurrencyType.HARD, mech.UpgradeRestTimeSec);
			}
			else if (mech.IsUpgradable && mech.NextUpgradeRank)
			{
				_upgradeButton.SetToSimpleState(Game.Localization.Localization.GetText(PromoteKey));
			}
			else if (mech.IsUpgradable && mech.CloneNextLevel().MinPlayerLevel > Player.level)
			{
				_upgradeButton.SetToLockedState(string.Format(Game.Localization.Localization.GetText(NeedLevelKey), mech.CloneNextLevel().MinPlayerLevel));
			}
			else if (mech.IsUpgradable)
			{
				_upgradeButton.SetToSimpleState(Game.Localization.Localization.GetText(UpgradeKey));
			}
			else
			{
				_upgradeButton.gameObject.SetActive(false);
			}
		}

		public void LockModules()
		{
			_modulesWidget.Lock();
		}

		public void HideControls()
		{
			_controlsToHide.TrySetActive(false);
		}

		public void ShowControls()
		{
			_controlsToHide.TrySetActive(true);
		}
	}
}
