/*
 * Mediator for GetShardsPopup. It binds the view's four signals and fills the view from the
 * injected GetShardsPopupData. Buying the missing shards checks the wallet, asks the workshop
 * service for the components, shows the purchase as a reward and always closes the popup. Crafting
 * and the in-app route close the popup and open the Workshop screen or the shards bank.
 */
using System.Collections.Generic;
using BattleMechs.Client.Message.Gacha.Reward;
using Game.Localization;
using GameUI;
using MVCS.Controller;
using MVCS.Services;
using MVCS.Services.Player;
using Solvovel.App.MVCS.Mediation;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using RSG;
using Zenject;

namespace MVCS.View.Workshop.Popups.GetShardsPopup
{
    public class GetShardsPopupMediator : IMediator
    {
        [Inject] private GetShardsPopup _view;

        [Inject] private WorkshopService _workshopService;
        [Inject] private GetShardsPopupData _popupData;
        [Inject] private IScreenManager _screenManager;
        [Inject] private IWalletService _wallet;
        [Inject] private ShowWorkshopReward _showReward;
        public void OnRegister()
        {
            _view.OnBuyMissed.MapListener(BuyMissedHandler).DisposeWith(_view);
            _view.OnBuyIap.MapListener(BuyIapHandler).DisposeWith(_view);
            _view.OnCraft.MapListener(CraftHandler).DisposeWith(_view);
            _view.OnClose.MapListener(CloseHandler).DisposeWith(_view);
            _view.SetData(_popupData);

        }

        /// <summary>
        /// Closes before showing the Workshop screen so the popup does not stay above it.
        /// </summary>
        private void CraftHandler()
        {
            CloseHandler();
            _screenManager.ShowScreen(ScreensManager.Screens.Workshop);
        }

        /// <summary>
        /// After the wallet check passes, it requests the missing components and then shows the
        /// purchase as the only reward. Any failure in the chain shows an error popup, and Finally
        /// closes this popup either way.
        /// </summary>
        private void BuyMissedHandler()
        {
            _view.SetLoading(true);
            _wallet.CheckEnoughMoney(_popupData.Price,
                    $"workshop/by-missed",
                    "get-shards-popup",
                    FailStrategy.TryExchangeOrOpenBank)
                .Then(() => _workshopService.BuyMissedComponents(_popupData.Purchase.Id))
                .Then(() => _showReward.Dispatch(new List<ContentItemInfo> {_popupData.Purchase}, true))
                .Catch(e => FailHandler())
                .Finally(CloseHandler);
        }

        /// <summary>
        /// The error popup's callback is empty, so dismissing it leaves the player where they were.
        /// </summary>
        private void FailHandler() =>
           UniversalPopup.CreateSimple(
                Localization.GetText("workshop.cannot_buy_item"), () => { },
                "UI/Popups/Workshop/WorkshopErrorPopup");

        /// <summary>
        /// Opens the shards bank for this shard id, then closes this popup.
        /// </summary>
        private void BuyIapHandler()
        {
            ShardsBankPopup.Create(_popupData.Purchase.Id);
            CloseHandler();
        }

        private void CloseHandler() => _view.Close();

        public void OnRemove()
        {
        }
    }
}
