/*
 * Drives the buff shop screen. It keeps the current mode and filter, builds the matching buff list
 * from IBuffShopService, and pushes it into BuffShopView. Mode and filter changes first mark the
 * shown new buffs as read, then rebuild the list. Service status events refresh the existing list
 * in place. Clicking a buff publishes it under "ChoosenBuffId" and opens the info popup. While
 * registered, multi-touch input is turned off.
 */
using System.Collections.Generic;
using Game.Core;
using GameUI;
using MVCS.Model;
using MVCS.Services;
using Solvovel.App.MVCS.Installer;
using Solvovel.App.MVCS.Mediation;
using Solvovel.App.Utils;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using BattleMechs.Client.Message.Buff;
using Zenject;

namespace MVCS.View.Buffs {
    public class BuffShopMediator : IMediator {
        [Inject(Id = MVCSInstallerKeys.ContextContainer)]
        private DiContainer _container;
        [Inject(Id = "BuffShopModeId")]
        private BuffShopMode _shopMode;
        [Inject(Id = "BuffShopFilterId")]
        private BuffShopFilter _shopFilter;
        [Inject] private BuffShopView _view;
        [Inject] private IBuffShopService _service;
        [Inject] private IScreenManager _screenManager;

        private BuffShopMode _currentMode;
        /// <summary>
        /// This initializer is overwritten by the injected filter in OnRegister.
        /// </summary>
        private BuffShopFilter _currentFilter = BuffShopFilter.All;

        /// <summary>
        /// Duration ranges are looked up by "&lt;mode&gt;_&lt;filter&gt;" in CurrentData.
        /// </summary>
        private readonly Definitions.BuffDurationRangesDefinition _def = Definitions.BuffDurationRangesDefinition.Create();

        public void OnRegister() {
            _currentMode = _shopMode;
            _currentFilter = _shopFilter;

            _view.OnBackClick.MapListener(BackClickHandler).DisposeWith(_view);
            _view.OnDetailsClick.MapListener(DetailsClickHandler).DisposeWith(_view);
            _view.OnBuffClick.MapListener(BuffClickHandler).DisposeWith(_view);
            _view.OnModeSelected.MapListener(ModeClickHandler).DisposeWith(_view);
            _view.OnFilterSelected.MapListener(FilterClickHandler).DisposeWith(_view);
            // Each time the view is shown, the stored mode and filter are reapplied to it.
            _view.OnShow.MapListener(SetupModeAndFilter).DisposeWith(_view);

            _service.OnStatusUpdated += StatusUpdated;
            // Failure also triggers a refresh, so the view always reflects whatever the service
            // currently holds.
            _service.OnStatusFailed += StatusUpdated;

            // OnRemove sets this back to true unconditionally, not to any earlier value.
            UnityEngine.Input.multiTouchEnabled = false;
        }

        public void OnRemove() {
            _service.OnStatusUpdated -= StatusUpdated;
            _service.OnStatusFailed -= StatusUpdated;

            // Drops the binding that BuffClickHandler may have created for the info popup.
            _container.UnbindId<BuffInfo>("ChoosenBuffId");

            _view.DisposeBy();

            UnityEngine.Input.multiTouchEnabled = true;
        }

        /// <summary>
        /// UpdateData reuses existing list items instead of rebuilding them. The counters are told
        /// to ignore active buffs while the Active filter is selected.
        /// </summary>
        private void StatusUpdated() {
            _view.UpdateData(CurrentData());
            _view.SetCount(_service.ActiveBuffs.Count);
            _view.UpdateModeCounters(_currentFilter == BuffShopFilter.Active);
        }

        private void BackClickHandler() {
            // Marking runs while the old mode and filter are still current, because MarkAsRead
            // reads the list through CurrentData.
            MarkAsRead();
            _screenManager.ShowPreviousScreen(true);
        }

        private void ModeClickHandler(BuffShopMode mode) {
            MarkAsRead();
            // Changing mode resets the filter: Active mode gets the Active filter, and every other
            // mode gets All.
            _currentMode = mode;
            _currentFilter = ResolveDefaultFilter(_currentMode);
            SetupModeAndFilter();
            _view.SetData(CurrentData());
        }

        private void SetupModeAndFilter() {
            _view.SetModeAndFilter(_currentMode, _currentFilter);
        }

        private BuffShopFilter ResolveDefaultFilter(BuffShopMode mode) {
            return mode == BuffShopMode.Active ? BuffShopFilter.Active : BuffShopFilter.All;
        }

        private void FilterClickHandler(BuffShopFilter filter) {
            // As in ModeClickHandler, marking must run before _currentFilter changes.
            MarkAsRead();
            _currentFilter = filter;
            _view.SetData(CurrentData());
            SetupModeAndFilter();
        }

        private void DetailsClickHandler() {
            BuffShopDetailsPopupView.Create();
        }

        private void BuffClickHandler(BuffInfo info) {
            // RebindId replaces any earlier buff, so the popup mediator injected next receives
            // this one.
            _container.RebindId<BuffInfo>("ChoosenBuffId").FromInstance(info);
            BuffInfoPopupView.Create();
        }

        /// <summary>
        /// The Stored filter sends new stored ids as the first argument, and the Active filter
        /// sends newly active ids as the second. Every other filter marks nothing.
        /// </summary>
        private void MarkAsRead() {
            if (_currentFilter == BuffShopFilter.Stored) {
                List<string> storedIds = CurrentData().FindAll(BuffInfoExtensions.IsNew).Map(x => x.Id);
                _service.MarkAsRead(storedIds, null);
            } else
            if (_currentFilter == BuffShopFilter.Active) {
                List<string> activeIds = CurrentData().FindAll(BuffInfoExtensions.IsNewActive).Map(x => x.Id);
                _service.MarkAsRead(null, activeIds);
            }
        }

        private List<BuffInfo> CurrentData() {
            // Active mode lists either stored buffs or active buffs, depending on the filter. The
            // returned list is sorted in place by ascending elapsed seconds.
            if (_currentMode == BuffShopMode.Active) {
                var source = _currentFilter == BuffShopFilter.Stored ? _service.FindAll(BuffInfoExtensions.IsStored) : _service.ActiveBuffs;
                source.Sort((x, y) => x.GetElapsedTimeInSeconds().CompareTo(y.GetElapsedTimeInSeconds()));
                return source;
            }

            // Other modes match buffs whose Type string equals the mode name, for example Battle
            // matches "Battle". A buff must also be shown in the shop or be stored.
            if (_currentFilter == BuffShopFilter.All) {
                return _service.FindAll(x => x.Type.Equals(_currentMode.ToString()) && (x.ShowInShop || x.IsStored()));
            }

            // The range id joins mode and filter: Farm with filter Stored gives "Farm_Stored".
            // Duration in milliseconds is converted to seconds before the range test.
            var range = _def.GetRangeById(_currentMode + "_" + _currentFilter);
            return _service.FindAll(x => x.Type.Equals(_currentMode.ToString()) && range.Contains(x.Duration / 1000) &&
                                         (x.ShowInShop || x.IsStored()));
        }
    }
}
