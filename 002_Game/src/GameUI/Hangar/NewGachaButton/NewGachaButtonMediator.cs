/*
 * Binds the event gacha banner to the hangar button state and the lottery happening. On register
 * it listens for banner clicks and ButtonChanged, hides the view and syncs once. While the new
 * gacha button is enabled, it looks up the lottery happening and shows its container with view
 * type "FIXED_LIST_GACHA". A click sends ShowLotteryGachaSignal with the happening and container
 * ids, and OnRemove drops the ButtonChanged subscription.
 */
using System;
using BattleMechs.Client.Message.Gacha;
using DefaultNamespace;
using MVCS.Controller;
using MVCS.Services;
using MVCS.Services.Happenings;
using MVCS.Services.Happenings.Containers;
using Solvovel.App.MVCS.Mediation;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using Zenject;

namespace GameUI.Hangar.NewGachaButton
{
    public class NewGachaButtonMediator : IMediator
    {
        [Inject] private EventGachaBanner _view;
        [Inject] private IHappeningService _happenings;
        [Inject] private IScreenManager _screenManager;

        [Inject] private ShowLotteryGachaSignal _showGachaSignal;
        [Inject] private HangarButtonService _hangarService;
        
        private GachaContainerSettings _container;
        private LuckyHappening _happening;

        public void OnRegister()
        {

            _view.OnShowGacha.MapListener(ShowGachaHandler).DisposeWith(_view);
            _hangarService.ButtonChanged += ButtonsChangedHandler;
            
            _view.SetVisible(false);
            // An immediate sync sets the initial state without waiting for the first ButtonChanged
            // event.
            ButtonsChangedHandler();
        }

        private void ButtonsChangedHandler()
        {
            _view.TrySetActive(_hangarService.IsNewGachaEnabled);
            if (_hangarService.IsNewGachaEnabled)
            {
                UpdateHappennigs();
            }
        }

        private void ShowGachaHandler()
        {
            // Uses the _happening and _container saved by the last UpdateHappennigs call, so it
            // needs that call to have found a container.
            _showGachaSignal.Dispatch(new LotteryContainerQualifiedId(_happening.Settings.Id, _container.Id));
        }

        private void UpdateHappennigs()
        {
            _happening = _happenings.GetHappeningByPreset<LuckyHappening>(HappeningPreset.Type.Lottery);
            var containers = _happening.GachaContainers;
            if (containers.IsNullOrEmpty())
            {
                // With no containers, the visibility already set from IsNewGachaEnabled stays as
                // it is.
                return;
            }

            _container = containers.Find(x => x.GachaViewType == "FIXED_LIST_GACHA");
            // The banner is hidden when no container has the fixed-list view type, and Show runs
            // only for a found one.
            _view.TrySetActive(_container != null);
            _container.May(_view.Show);
        }

        public void OnRemove()
        {
            _hangarService.ButtonChanged -= ButtonsChangedHandler;
        }
    }
}
