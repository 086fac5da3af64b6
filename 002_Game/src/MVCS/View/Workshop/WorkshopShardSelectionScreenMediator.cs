/*
 * Drives the screen where the player picks a shard component, either to fill a workshop production
 * slot or to choose one side of a shard conversion. The mediator wires view events, shows the
 * loading splash and loads workshop info; only after loading succeeds does it resolve a selection
 * strategy keyed by the injected ShardSelectionMode and let it fill the view. Tab switches and
 * model changes both just ask the strategy to rebuild the list. A chosen item is handed to the
 * strategy, whose promise decides when the screen closes. Each strategy reads its own
 * ShardSelectionRequest, bound under the matching mode id.
 */
using System.Collections.Generic;
using System.Linq;
using BattleMechs.Client.Message.Gacha.Reward;
using Game.Localization;
using MVCS.Services.Player;
using MVCS.View.Workshop.ShardSelectionStrategies;
using Solvovel.App.Components.Links.Common;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using MVCS.Controller;
using MVCS.Model;
using MVCS.Services;
using Solvovel.App.MVCS.Installer;
using Solvovel.App.MVCS.Mediation;
using RSG;
using Scripts.Utils;
using UnityEngine;
using Zenject;

namespace MVCS.View.Workshop {
	public class WorkshopShardSelectionScreenMediator : IMediator {
		[Inject] private ShowContentItemInfoPopupSignal _showContentItemInfoPopup;
		[Inject] private WorkshopModel.Changed _onModelChanged;
		[Inject] private PruduceWorkshopSlot _startProduction;
		[Inject] private WorkshopShardSelectionScreenView _view;
		[Inject] private WorkshopService _workshopService;
		[Inject] private IScreenManager _screenManager;
        [Inject] private IWalletService _wallet;
        /// <summary>
        /// Context container from which the mode-specific strategy is resolved.
        /// </summary>
        [Inject(Id = MVCSInstallerKeys.ContextContainer)] private DiContainer _container;
        [Inject] private ShardSelectionMode _selectionMode;

        /// <summary>
        /// Null until WorkshopLoadedHandler resolves it.
        /// </summary>
        private AbstractWorkshopShardSelectionScreenMediatorStrategy _strategy;

        public void OnRegister() {
			_view.OnBack.MapListener(ExitHandler).DisposeWith(_view);
			_view.OnTabSelected.MapListener(TabSelectedHandler).DisposeWith(_view);
			_view.OnItemInfo.MapListener(_showContentItemInfoPopup.Dispatch).DisposeWith(_view);
			_view.OnChosenContract.MapListener(OnChosenContract).DisposeWith(_view);

			_screenManager.ChangeLoadingSplashVisibility(true);
			
			// On failure only the splash is hidden; no strategy is resolved and the view is not
			// filled.
			_workshopService.LoadWorkshopInfo().Done(WorkshopLoadedHandler, ex => _screenManager.ChangeLoadingSplashVisibility(false));
			_onModelChanged.MapListener(WorkshopModelChanged).DisposeWith(_view);
		}

		private void ExitHandler() {
			_view.OnBackPressed();
		}

		private void WorkshopModelChanged(WorkshopChange change, bool rebuildAll) {
			SetView();
		}

		private void OnChosenContract(WorkshopComponentItemForSelection selectedContract) {
			// The screen closes only when the strategy's promise resolves: at once for conversion,
			// after the production promise resolves for workshop mode.
			_strategy.OnChosenContract(selectedContract).Done(ExitHandler);
		}
        
        private void ResolveStrategy() {
            // WhenInjectedInto limits this binding to strategies, so they receive this exact view;
            // OnRemove unbinds it again.
            _container.Bind<WorkshopShardSelectionScreenView>().FromInstance(_view).WhenInjectedInto<AbstractWorkshopShardSelectionScreenMediatorStrategy>();
            // The strategy type is picked by id, so each ShardSelectionMode needs its own binding
            // in the container.
            _strategy = _container.ResolveId<AbstractWorkshopShardSelectionScreenMediatorStrategy>(_selectionMode);
            _strategy.Initialize();
        }

        private void WorkshopLoadedHandler(IWorkshopModel workshopData) {
		    // Order matters: the strategy must exist before SetView calls into it.
		    ResolveStrategy();
			SetView();
			_screenManager.ChangeLoadingSplashVisibility(false);
		}

		private void SetView() {
			_strategy.TabSelection();
		}

		private void TabSelectedHandler(int tabIndex) {
			_strategy.TabSelection();
		}

		/// <summary>
		/// Removes the view binding added in ResolveStrategy so it does not outlive this screen.
		/// </summary>
		public void OnRemove() {
			_container.Unbind<WorkshopShardSelectionScreenView>();
		}
	}

	/// <summary>
	/// Identifies the slot being filled and, for conversion, which side is being picked and any
	/// shard already chosen.
	/// </summary>
	public class ShardSelectionRequest {
		public readonly int SlotId;
		public readonly string ShardId;
		public readonly bool IsSource;

		/// <summary>
		/// Leaves ShardId null and IsSource false.
		/// </summary>
		public ShardSelectionRequest(int slotId) {
			SlotId = slotId;
		}
		public ShardSelectionRequest(int slotId, string shardId, bool source) {
			SlotId = slotId;
			ShardId = shardId;
			IsSource = source;
		}
	}

	public class WorkshopShardSelectionScreenMediatorConversionStrategy : AbstractWorkshopShardSelectionScreenMediatorStrategy {
		[Inject(Id = ShardSelectionMode.Conversion)] private ShardSelectionRequest _shardSelectionRequest;

		public override void Initialize() {
            // The title tells the player whether initial or final components are being chosen.
            var titleKey = _shardSelectionRequest.IsSource ? 
                "workshop.conversion.initial_components" :
                "workshop.conversion.final_components";
            View.ViewTitle.TrySetText(Localization.Localize(titleKey));
        }
        
		public override void TabSelection() {
            string shardType;
            // Without a preselected shard the current tab decides the shard type; with one, the
            // type comes from that shard and the other tabs are disabled, so the list stays on
            // that type.
            if (_shardSelectionRequest.ShardId.IsNullOrEmpty()) {
                shardType = GetShardTypeByTabIndex(View.Tabs.CurrentTabIndex);
            } else {
                shardType = Model.GetShardTypeByShardId(_shardSelectionRequest.ShardId);
                DisableTabsExceptTheOne(shardType);
            }
            var isSource = _shardSelectionRequest.IsSource;
            // Sources come from GetAvailableComponents, targets from every component of the type.
            var availableComponents = isSource 
                ? GetAvailableComponents(shardType) 
                : Model.GetComponentsByShardType(shardType);
            var items = new List<WorkshopComponentData>(availableComponents.Count);
            foreach (var component in availableComponents) {
                // Skips the shard that is already chosen.
                if(component.ShardId == _shardSelectionRequest.ShardId) { continue; }
                // A target without DefaultPackId is left out; sources keep such components.
                if(!isSource && component.DefaultPackId.IsNullOrEmpty()) { continue; }
                items.Add(component);
            }

            View.SetContractsConversion(items, isSource);
		}

		public override IPromise OnChosenContract(WorkshopComponentItemForSelection selectedContract) {
			Model.SetupSelectedSlotConversation(_shardSelectionRequest.SlotId, 
				_shardSelectionRequest.IsSource, 
				selectedContract.Component.ShardId);

			// Resolved at once, so the mediator closes the screen right after the choice is
			// stored.
			return Promise.Resolved();
		}
	}

	public class WorkshopShardSelectionScreenMediatorWorkshopStrategy : AbstractWorkshopShardSelectionScreenMediatorStrategy {
		[Inject] private readonly PruduceWorkshopSlot _startProduction;
		[Inject(Id = ShardSelectionMode.Workshop)] private ShardSelectionRequest _shardSelectionRequest;
		/// <summary>
		/// Reused across tab switches and cleared each time; the set keeps each duration once.
		/// </summary>
		private readonly HashSet<long> _timeFilters = new HashSet<long>();

		public override void Initialize() {
            View.ViewTitle.TrySetText(Localization.Localize("workshop.orders_list"));
        }
        
		public override void TabSelection() {
			var shardType = GetShardTypeByTabIndex(View.Tabs.CurrentTabIndex);
			_timeFilters.Clear();

			var availableComponents = Model.GetComponentsByShardType(shardType);
			for (int i = 0, count = availableComponents.Count; i < count; i++) {
				var component = availableComponents[i];
				foreach (var workshopComponentItem in component.Components) {
					// Only durations of available items become filters, though every component of
					// the type is passed to the view.
					if (workshopComponentItem.Available && !_timeFilters.Contains(workshopComponentItem.Duration)) {
						_timeFilters.Add(workshopComponentItem.Duration);
					}
				}
			}

			// Sorted ascending: durations 3600, 600 and 3600 become [600, 3600].
			var timeFilters = _timeFilters.OrderBy(x => x).ToList();
			View.SetContractsWorkshop(availableComponents, timeFilters);
		}

		public override IPromise OnChosenContract(WorkshopComponentItemForSelection selectedContract) {
            // Builds a fresh component from the chosen one, keeping its order, then marks the
            // picked item as the selected contract and copies AvailableAmount across.
            var component = WorkshopComponentData.From(selectedContract.Component, selectedContract.Component.Order);
            component.UpdateSelectedContract(selectedContract.ComponentItem.ItemId);
            component.AvailableAmount = selectedContract.Component.AvailableAmount;
			return RunContract(component, _shardSelectionRequest.SlotId);
		}

		private Promise RunContract(WorkshopComponentData component, int slot) {
			var promise = new Promise();
			// The promise travels with the signal; the screen stays open until the signal's
			// handler resolves it.
			_startProduction.Dispatch(slot, component, promise);
			return promise;
		}
	}
}
