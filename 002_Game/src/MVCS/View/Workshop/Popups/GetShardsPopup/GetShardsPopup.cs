/*
 * Popup offering ways to get more of one shard: craft it in the workshop, buy the missing amount
 * with currency, or open an in-app purchase bank. SetData shows the shard, its name and progress,
 * the missing count, and only the options the data flags allow. Each button only raises a signal
 * for the mediator to handle.
 */
using Game.Core;
using Game.Localization;
using Game.Shards;
using GameUI;
using GameUI.UI_3._0.CommonLinks;
using MVCS.View.Gacha.Lottery.Widgets;
using MVCS.View.Workshop.Widgets;
using Solvovel.App.Components.Links.Common;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace MVCS.View.Workshop.Popups.GetShardsPopup
{
    public class GetShardsPopup: WindowLinkView
    {
        public Signal OnClose = new Signal();
        public Signal OnCraft = new Signal();
        public Signal OnBuyMissed = new Signal();
        public Signal OnBuyIap = new Signal();
        
        /// <summary>
        /// Rich-text template: the owned amount, then "/total" inside a color tag. For example, 3
        /// of 10 gives "3" followed by a colored "/10".
        /// </summary>
        private const string ShardsFormat = "{0}<color=#86a3ac>/{1}</color>";

        public static void Create() =>
            UIUtils.InstantinateElement("UI/Popups/Workshop/GetShardsPopup", null);

        private Button CloseButton => GetComponent<Button>("#close-button");
        private ContentItemInfoRenderer Reward => RequireLinks<ContentItemInfoRenderer>(string.Empty);
        private WorkshopProgressWidget WorkshopProgress => RequireLinks<WorkshopProgressWidget>(string.Empty);
        
        private Button CraftButton => GetComponent<Button>("#craft-button");
        private CurrencyWaitButtonLinks BuyIapButton => RequireLinks<CurrencyWaitButtonLinks>("#buy-iap-button");
        private CurrencyWaitButtonLinks BuyMissedButton => RequireLinks<CurrencyWaitButtonLinks>("#buy-missed-button");
        
        private GameObject InteractionBlocker => GetGameObject("#interaction-blocker");
        private Text ShardName => GetComponent<Text>("#shard-name");
        private Text MissedShards=> GetComponent<Text>("#shard-reward#missed-shards");
        private Text ShardsProgress => GetComponent<Text>("#shards-progress-value");

        protected override void OnRegister()
        {
            base.OnRegister();
            CloseButton.onClick.MapListener(OnClose.Dispatch).DisposeWith(this);
            CraftButton.onClick.MapListener(OnCraft.Dispatch).DisposeWith(this);
            BuyIapButton.OnClick.MapListener(OnBuyIap.Dispatch).DisposeWith(this);
            BuyMissedButton.OnClick.MapListener(OnBuyMissed.Dispatch).DisposeWith(this);
        }

        /// <summary>
        /// The progress widget gets the purchase value as the incoming amount on top of owned and
        /// total. The buy-missed button is shown only when CanPurchaseMissed is set, with its price
        /// filled in through the callback.
        /// </summary>
        public void SetData(GetShardsPopupData data)
        {
            Reward.SetData(data.Purchase);
            ShardsServiceExtensions.SetShardLocalizedName(PlayerContext.ShardsService, ShardName, data.Purchase.Id, true);
            WorkshopProgress.SetData(data.ShardsAmount, data.ShardsTotal, data.Purchase.Value);
            
            BuyMissedButton.VisibleWith(data.CanPurchaseMissed, view => view.CurrencyView.SetData(data.Price));
            BuyIapButton.TrySetVisible(data.CanPurchaseIap);
            CraftButton.TrySetActive(data.CanCraft);
            
            // The missing count is total minus owned; for example, 3 of 10 shows 7.
            MissedShards.TrySetText(UIUtils.GetFormattedStringForMoney(data.ShardsTotal - data.ShardsAmount));
            ShardsProgress.TrySetText(string.Format(ShardsFormat, data.ShardsAmount, data.ShardsTotal));
        }

        /// <summary>
        /// Puts both purchase buttons into their wait state and blocks input while a purchase is
        /// pending; the craft and close buttons are not changed.
        /// </summary>
        public void SetLoading(bool isLoading)
        {
            BuyIapButton.SetWaitState(isLoading);
            BuyMissedButton.SetWaitState(isLoading);
            InteractionBlocker.TrySetActive(isLoading);
        }
    }
}
