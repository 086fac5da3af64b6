/*
 * Screen view for picking a workshop contract, used in two modes. SetContractsWorkshop sorts the
 * tab's contracts by player level, expands each level-available contract into one selectable entry
 * per available component, and builds time-filter tabs; choosing a filter tab then shows the
 * matching entries as active and the remaining contracts as inactive. SetContractsConversion shows
 * the level-available contracts in a conversion list instead. In both modes, contracts locked by
 * level go to a separate list, and the choose buttons dispatch the current selection through
 * OnChosenContract.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BattleMechs.Client.Message.Gacha.Reward;
using BattleMechs.Client.Message.Shard;
using BattleMechs.Client.Message.Workshop;
using GameUI;
using MVCS.Model;
using MVCS.View.Tooltip;
using MVCS.View.Workshop.Widgets;
using MVCS.View.Workshop.Widgets.WorkshopContracts;
using Solvovel.App.Components.Links.Common;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using Solvovel.CUI.Components.Properties;
using Scripts.Utils;
using strange.extensions.signal.impl;
using UI_2._0.General.TabButtons;
using UnityEngine;
using UnityEngine.UI;

namespace MVCS.View.Workshop
{
	public class WorkshopShardSelectionScreenView : ScreenView
	{
		[SerializeField] private TabButton _filterTabPrefab;
		[SerializeField] private ScrollRect _scroll;
		
		public readonly Signal OnBack = new Signal();
		public readonly Signal<int> OnTabSelected = new Signal<int>();
		public readonly Signal<ContentItemInfo> OnItemInfo = new Signal<ContentItemInfo>();
		public readonly Signal<WorkshopComponentItemForSelection> OnChosenContract = new Signal<WorkshopComponentItemForSelection>();
		
		/// <summary>
		/// Every available component of every level-available contract, rebuilt by
		/// SetContractsWorkshop and narrowed by duration in SetTimeFilter.
		/// </summary>
		private readonly List<WorkshopComponentItemForSelection> _activeContractItems = new List<WorkshopComponentItemForSelection>();
		/// <summary>
		/// This list and the locked one are filled by FilterByLevel, which clears both first;
		/// contracts with no available component go into neither.
		/// </summary>
		private readonly List<WorkshopComponentData> _tabContractsAvailableByLevel = new List<WorkshopComponentData>();
		private readonly List<WorkshopComponentData> _lockedTabContracts = new List<WorkshopComponentData>();
		
		/// <summary>
		/// Shared by both choose buttons; in conversion mode it wraps the contract with a null
		/// component.
		/// </summary>
		private WorkshopComponentItemForSelection _selectedItem;
		/// <summary>
		/// Durations in milliseconds, indexed by filter tab position; set by SetupFilterTabs and
		/// read by SetTimeFilter.
		/// </summary>
		private List<long> _timeFilters;
		private string _chooseButtonKey;
		
		public Text ViewTitle
		{
			get { return gameObject.GetComponent<Text>("#header"); }
		}

		public TabsWidget Tabs
		{
			get { return gameObject.GetComponent<TabsWidget>("#tab-group"); }
		}

		private GameObject EmptyListText
		{
			get { return gameObject.GetGameObject("#emptyList"); }
		}

		private Button BackButton
		{
			get { return gameObject.GetComponent<Button>("#backButton"); }
		}
		
		private TabsWidget FilterTabs
		{
			get { return gameObject.GetComponent<TabsWidget>("#filtersTab"); }
		}

		private GameObject InactiveItemsTitle
		{
			get { return gameObject.GetGameObject("#inactiveItemsTitle"); }
		}

		private GameObject LockedItemsTitle
		{
			get { return gameObject.GetGameObject("#lockedItemsTitle"); }
		}

		private WorkshopSelectionButton ChooseConversionButtonWidget
		{
			get { return gameObject.RequireLinks<WorkshopSelectionButton>("#chooseButton"); }
		}
		
		private WorkshopSelectionButton ChooseWorkshopItemButtonWidget
		{
			get { return gameObject.RequireLinks<WorkshopSelectionButton>("#produce-button"); }
		}		

		/// <summary>
		/// Uses the same link key as ChooseWorkshopItemButtonWidget, so the price appears on the
		/// produce button itself.
		/// </summary>
		private CurrencyItemRenderer PriceWidget
		{
			get { return gameObject.RequireLinks<CurrencyItemRenderer>("#produce-button"); }
		}
		
		private WorkshopContractsDataGroup ActiveItems
		{
			get { return gameObject.RequireLinks<WorkshopContractsDataGroup>("#activeItems"); }
		}
		
		private WorkshopFilteredOutDataGroup InactiveItems
		{
			get { return gameObject.RequireLinks<WorkshopFilteredOutDataGroup>("#inactiveItems"); }
		}
		
		private WorkshopLockedDataGroup LockedItems
		{
			get { return gameObject.RequireLinks<WorkshopLockedDataGroup>("#lockedItems"); }
		}
		
		private WorkshopConversionContractsDataGroup ConversionItems
		{
			get { return gameObject.RequireLinks<WorkshopConversionContractsDataGroup>("#conversionItems"); }
		}
		
		protected override void OnRegister()
		{
			base.OnRegister();
			
			{
				BackButton.onClick.MapListener(OnBack.Dispatch)
					.DisposeWith(this);
			}

			{
				Tabs.OnTabSelected.MapListener(OnTabChange)
					.DisposeWith(this);
			}
			
			{
				FilterTabs.OnTabSelected.MapListener(SetTimeFilter)
					.DisposeWith(this);
			}
			
			{
				ActiveItems.DisposeWith(this);
				ActiveItems.InitializeWithScrollRect(_scroll);
				
				ActiveItems.SetupItem(item =>
				{
					item.OnItemInfo.MapListener(OnItemInfo.Dispatch).DisposeWith(this);
				});
				
				ActiveItems.SetupItem(item =>
				{
					item.OnSelectContract.MapListener(SetItemSelected).DisposeWith(this);
				});
			}
			
			{
				ConversionItems.DisposeWith(this);

				ConversionItems.SetupItem(item =>
				{
					item.OnItemInfo.MapListener(OnItemInfo.Dispatch).DisposeWith(this);
				});
				
				ConversionItems.SetupItem(item =>
				{
					item.OnSelectContract.MapListener(SetConversionItemSelected).DisposeWith(this);
				});
			}

			{
				InactiveItems.DisposeWith(this);
				
				InactiveItems.SetupItem(item =>
				{
					item.OnItemInfo.MapListener(OnItemInfo.Dispatch).DisposeWith(this);
				});
			}
			
			{
				LockedItems.DisposeWith(this);
				
				LockedItems.SetupItem(item =>
				{
					item.OnItemInfo.MapListener(OnItemInfo.Dispatch).DisposeWith(this);
				});
			}
			
			{
				ChooseWorkshopItemButtonWidget.DisposeWith(this);
				
				ChooseWorkshopItemButtonWidget.OnClick.MapListener(() =>
				{
					OnChosenContract.Dispatch(_selectedItem);
				}).DisposeWith(this);
			}
			
			{
				ChooseConversionButtonWidget.DisposeWith(this);
				
				ChooseConversionButtonWidget.OnClick.MapListener(() =>
				{
					OnChosenContract.Dispatch(_selectedItem);
				}).DisposeWith(this);
			}
			
			{
				PriceWidget.Format = value => UIUtils.GetStringForBigValues(value);
			}

			{
				// The choose buttons follow the selected item's button transform, so they are
				// moved again on every scroll change.
				_scroll.onValueChanged.MapListener(OnScrollPositionUpdated).DisposeWith(this);
			}
		}

		public override void OnScreenShowed()
		{
			base.OnScreenShowed();
			
			ActiveItems.UpdateViewPortRect();
		}

		private void SetItemSelected(WorkshopComponentItemForSelection itemData, RectTransform buttonTransform)
		{
			_selectedItem = itemData;
			
			ChooseWorkshopItemButtonWidget.SetTargetTransform(buttonTransform);
			
			// The price shown is the first of the component's prices, so a selected component
			// needs at least one price entry.
			itemData.May(x => PriceWidget.SetData(x.ComponentItem.Price.First()));
			ActiveItems.SetSelected(itemData);
		}
		
		private void SetConversionItemSelected(WorkshopComponentData itemData, RectTransform buttonTransform)
		{
			// Wraps the contract without a component, so in conversion mode OnChosenContract
			// receives a selection whose component is null.
			_selectedItem = new WorkshopComponentItemForSelection(itemData, null);
			
			ChooseConversionButtonWidget.SetTargetTransform(buttonTransform);
			ConversionItems.SetSelected(itemData);
		}

		private void RemoveSelection()
		{
			// Order matters: after the second call _selectedItem is a wrapper around null data,
			// not null itself.
			SetItemSelected(null, null);
			SetConversionItemSelected(null, null);
		}
		
		private void SetupFilterTabs(List<long> timeFilters)
		{
			_timeFilters = timeFilters;
			
			var settings = ScriptableObject.CreateInstance<TabWidgetSettings>();
			settings.Tabs = new TabWidgetSettings.TabSettings[timeFilters.Count];
			settings.TabPrefab = _filterTabPrefab;
			// Labels are already formatted time strings, so the tabs skip localization.
			settings.LocalizeStrings = false;

			for (var i = 0; i < timeFilters.Count; i++)
			{
				// Filters arrive in milliseconds, e.g. 3600000 becomes 3600 seconds for the tab
				// label.
				var seconds = timeFilters[i] / 1000;
			
				settings.Tabs[i] = new TabWidgetSettings.TabSettings
				{
					Index = i,
					SelectedTextKey = UIUtils.GetTimeFilterStringForSeconds(seconds)
				};
			}
			
			FilterTabs.ResetSettings(settings);
			FilterTabs.gameObject.SetActive(true);
		}

		private void FilterByLevel(IList<WorkshopComponentData> tabContracts)
		{
			_tabContractsAvailableByLevel.Clear();
			_lockedTabContracts.Clear();
			
			for (var i = 0; i < tabContracts.Count; i++)
			{
				var workshopComponentData = tabContracts[i];
				
				// A contract with no available component is dropped before the level check.
				var activeContractIndex = workshopComponentData.Components.FindIndex(x => x.Available);

				if (activeContractIndex < 0)
				{
					continue;
				}
				
				// Locked only when the required level is above the player's, so a requirement of 5
				// at player level 5 counts as available.
				var lockedByContract = workshopComponentData.AvailableFromPlayerLevel > Player.level;

				if (lockedByContract)
				{
					_lockedTabContracts.Add(workshopComponentData);
				}
				else
				{
					_tabContractsAvailableByLevel.Add(workshopComponentData);
				}
			}
		}
		
		public void SetContractsWorkshop(List<WorkshopComponentData> tabContracts, List<long> timeFilters)
		{
			// The empty-list text reflects the raw input count, before level filtering removes
			// anything.
			EmptyListText.TrySetActive(tabContracts.Count == 0);

			FilterByLevel(tabContracts);
			
			_activeContractItems.Clear();

			for (var i = 0; i < _tabContractsAvailableByLevel.Count; i++)
			{
				var workshopComponentData = _tabContractsAvailableByLevel[i];
				
				foreach (var component in workshopComponentData.Components)
				{
					if (component.Available)
					{
						_activeContractItems.Add(new WorkshopComponentItemForSelection(workshopComponentData, component));
					}
				}					
			}

			SetupFilterTabs(timeFilters);
			
			SetLockedItems();

			// Only an empty list is pushed here; non-empty entries reach ActiveItems through
			// SetTimeFilter when a filter tab is selected.
			if (_activeContractItems.Count <= 0)
			{
				ActiveItems.SetData(_activeContractItems);
			}

			ConversionItems.SetVisible(false);
			// A vertical normalized position of 1 is the top, so each refresh starts the list from
			// the top.
			_scroll.verticalNormalizedPosition = 1;
		}

		public void SetContractsConversion(IList<WorkshopComponentData> tabContracts, bool isForSource)
		{
			EmptyListText.TrySetActive(tabContracts.Count == 0);
			
			// Conversion mode hides the workshop entries and filter tabs and shows only the
			// conversion and locked lists.
			ActiveItems.SetVisible(false);

			FilterByLevel(tabContracts);

			FilterTabs.gameObject.SetActive(false);
			ConversionItems.SetVisible(true);
			ConversionItems.SetData(_tabContractsAvailableByLevel, isForSource);
			InactiveItemsTitle.gameObject.SetActive(false);
			InactiveItems.SetVisible(false);

			SetLockedItems();
			
			_scroll.verticalNormalizedPosition = 1;
		}

		private void SetLockedItems()
		{
			var lockedItems = _lockedTabContracts;
			
			var hasLockedItems = lockedItems.Count > 0;
			LockedItemsTitle.SetActive(hasLockedItems);
			LockedItems.SetVisible(hasLockedItems);
			LockedItems.SetData(lockedItems);			
		}

		private void SetTimeFilter(int index)
		{
			// The index comes from the filter tab, in the order SetupFilterTabs built them.
			var duration = _timeFilters[index];
			
			SetItemSelected(null, null);
			
			// Filled as a side effect of the predicate below, so activeItems must be built before
			// inactiveItems reads the set.
			var activeComponents = new HashSet<string>();
			
			var activeItems = _activeContractItems.Filter(x => 
			{
				var result = x.ComponentItem.Duration == duration;

				if (result)
				{
					activeComponents.Add(x.Component.ShardId);
				}
				
				return result;
			});
			// A contract counts as inactive when its ShardId is not among the shard ids of the
			// matching components, e.g. with a one-hour filter, a contract whose components all
			// last eight hours lands here.
			var inactiveItems = _tabContractsAvailableByLevel.Filter(x => !activeComponents.Contains(x.ShardId));

			ActiveItems.SetData(activeItems);
			ActiveItems.SetVisible(true);

			InactiveItemsTitle.gameObject.SetActive(inactiveItems.Count > 0);
			InactiveItems.SetVisible(inactiveItems.Count > 0);
			InactiveItems.SetData(inactiveItems);
			_scroll.verticalNormalizedPosition = 1;
		}

		private void OnTabChange(int tabIndex)
		{
			// The old selection is cleared before the tab signal so it does not carry over into
			// the new tab's data.
			RemoveSelection();
			OnTabSelected.Dispatch(tabIndex);
		}

		private void OnScrollPositionUpdated(Vector2 position)
		{
			ChooseConversionButtonWidget.UpdatePosition();
			ChooseWorkshopItemButtonWidget.UpdatePosition();
		}
	}
}
