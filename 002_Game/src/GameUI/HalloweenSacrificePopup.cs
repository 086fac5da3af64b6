/*
 * Lets the player donate festival currency toward the clan capacity extension, showing how far the
 * clan fund has grown toward the activity price. OnShow subscribes to purchase, festival-end and
 * player-load events, picks a social button by language and calls Refresh. Refresh redraws
 * everything from the stored FestivalInfo and the player's currency count. A donation shows the
 * loading splash and keeps the request in _donate; on success the server's FestivalInfo replaces
 * the stored one before refreshing, and on failure the error code picks the reaction. Unsubscribe
 * undoes the subscriptions and releases a pending request on both hide and destroy.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using Game.Localization;
using Game.Core;
using BattleMechs.Client.Api.V1.Festival;
using BattleMechs.Client.Message;
using MoneyController = Game.MoneyController;

namespace GameUI
{
    public class HalloweenSacrificePopup : Window
    {
        private const string AnalyticsTag = "clan";

        /// <summary>
        /// Formatted with two arguments: the fund amount, then the activity price.
        /// </summary>
        [SerializeField] private string _counterFormat;
        /// <summary>
        /// These are the donation amounts sent to ClanDonateFunds and shown on the two buttons;
        /// _bigPrice also decides whether the big button or the buy button is visible.
        /// </summary>
        [SerializeField] private int _smallPrice;
        [SerializeField] private int _bigPrice;
        [SerializeField] private Text _progressLabel;
        [SerializeField] private GameObject _progressPanel;
        [SerializeField] private GameObject _maximumPanel;
        [SerializeField] private Slider _progress;
        [SerializeField] private Text _capacity;
        [SerializeField] private Text _smallPriceLabel;
        [SerializeField] private Text _bigPriceLabel;
        [SerializeField] private Button _smallPriceButton;
        [SerializeField] private Button _bigPriceButton;
        [SerializeField] private Button _buyPumpkinsButton;
        [SerializeField] private Button _cancelButton;
        [SerializeField] private PumpkinsPanel _pumpkins;
        [SerializeField] private GameObject _fbButton;
        [SerializeField] private GameObject _vkButton;
        [SerializeField] private GameObject _lineButton;
        [SerializeField] private HalloweenObject _halloweenBehaviour;

        private FestivalInfo _festivalInfo;
        /// <summary>
        /// Handle of the donation request in flight. It is released when the request completes, or
        /// when the popup hides or is destroyed.
        /// </summary>
        private Holder _donate;

        public static HalloweenSacrificePopup Create(FestivalInfo info)
        {
            var popup = UIUtils.InstantinateElement("UI/Popups/HalloweenSacrificePopup").GetComponent<HalloweenSacrificePopup>();
            popup._festivalInfo = info;
            return popup;
        }

        public override void OnShow()
        {
            base.OnShow();

            ApplicationContext.MoneyController.onProductBoughtSuccess += OnProductBoughtSuccess;
            _halloweenBehaviour._onMailMessageReceived += Close;
            // Refresh runs again whenever the player reloads, so the currency count and the
            // pumpkins panel stay current.
            Player.playerLoadedEvent += Refresh;

            AnalyticsUtils.TrackHalloweenWindow(AnalyticsTag);

            switch (Localization.language)
            {
                case "ru":
                    _vkButton.SetActive(true);
                    break;
                case "ja":
                    _lineButton.SetActive(true);
                    break;
                default:
                    _fbButton.SetActive(true);
                    break;
            }

            Refresh();
        }

        public override void OnHide()
        {
            Unsubscribe();
            base.OnHide();
        }

        public override void OnDestroy()
        {
            Unsubscribe();
            base.OnDestroy();
        }

        /// <summary>
        /// Called from both OnHide and OnDestroy. Removing a delegate that is not attached does
        /// nothing, so the event removals are harmless the second time.
        /// </summary>
        private void Unsubscribe()
        {
            Holder.SafeRelease(ref _donate);  
            ApplicationContext.MoneyController.onProductBoughtSuccess -= OnProductBoughtSuccess;
            _halloweenBehaviour._onMailMessageReceived -= Close;
            Player.playerLoadedEvent -= Refresh;
        }

        private void Refresh()
        {
            _pumpkins.Refresh();

            _smallPriceLabel.text = UIUtils.GetFormattedStringForMoney(_smallPrice);
            _bigPriceLabel.text = UIUtils.GetFormattedStringForMoney(_bigPrice);

            // With _bigPrice 100 and 40 pumpkins, the big button is swapped for the buy button.
            // The small button is not touched here.
            if (MenuContext.FestivalManager.GetFestival<HalloweenFestival>().GetCurrencyCount() < _bigPrice)
            {
                _bigPriceButton.gameObject.SetActive(false);
                _buyPumpkinsButton.gameObject.SetActive(true);
            }
            else
            {
                _bigPriceButton.gameObject.SetActive(true);
                _buyPumpkinsButton.gameObject.SetActive(false);
            }
      
            // Stays zero when the info has no funds list at all.
            long funds = 0;
            if(_festivalInfo.Funds != null)
            {
                // Find gives null when no fund matches the currency, and funds then stay zero.
                var fund = _festivalInfo.Funds.Find(c => c.Currency.Equals(MenuContext.FestivalManager.GetFestival<HalloweenFestival>().CurrencyId));
                if (fund != null)
                {
                    funds = fund.Amount;
                }
            }


            // The activity being present means capacity can still grow. For example, funds 150 and
            // price 600 pass 150 and 600 to the label format and fill the slider to 0.25.
            if (_festivalInfo.Activities != null && _festivalInfo.Activities.ExtendClanCapacityActivity != null)
            {
                ExtendClanCapacityActivity activity = _festivalInfo.Activities.ExtendClanCapacityActivity;
                long price = activity.Price.Amount;

                _progressLabel.text = string.Format(_counterFormat, funds, price);
                _progress.value = (float)funds / (float)price;
                _capacity.text = activity.CurrentCapacity.ToString();

                _progressPanel.SetActive(true);
                _maximumPanel.SetActive(false);
            }
            else
            {
                // Without the activity, the maximum panel replaces the progress panel and every
                // donate and buy button is hidden, leaving only cancel.
                _progressPanel.SetActive(false);
                _maximumPanel.SetActive(true);
                _smallPriceButton.gameObject.SetActive(false);
                _bigPriceButton.gameObject.SetActive(false);
                _buyPumpkinsButton.gameObject.SetActive(false);
                _cancelButton.gameObject.SetActive(true);
            }
        }

        public void OnDonateSmallButtonClick()
        {
            // The splash stays up until one of the two callbacks hides it.
            CoreGameUI.ShowLoadingSplash(true);
            _donate =  MenuContext.FestivalManager.GetFestival<HalloweenFestival>().ClanDonateFunds(_smallPrice, OnClanDonateFundsSuccess, OnClanDonateFundsFail);
        }

        public void OnDonateBigButtonClick()
        {
            CoreGameUI.ShowLoadingSplash(true);
            _donate = MenuContext.FestivalManager.GetFestival<HalloweenFestival>().ClanDonateFunds(_bigPrice, OnClanDonateFundsSuccess, OnClanDonateFundsFail);
        }

        public void OnBuyPumpkinsButtonClick()
        {
            PumpkinsPopup.Create();
        }

        public void OnInfoButtonClick()
        {
            AnalyticsUtils.TrackHalloweenSocialClick(AnalyticsTag);

            string url = MenuContext.FestivalManager.GetFestival<HalloweenFestival>().GetSocialLink();
            Application.OpenURL(url);
        }

        /// <summary>
        /// The server's FestivalInfo replaces the stored one, so the progress and capacity shown
        /// come from the donation's result.
        /// </summary>
        private void OnClanDonateFundsSuccess(FestivalInfo info)
        {
            Holder.SafeRelease(ref _donate);
            CoreGameUI.HideLoadingSplash();

            _festivalInfo = info;
            Refresh();
        }

        /// <summary>
        /// Status and message are not used; only the error code chooses the reaction. Both message
        /// popups are given Refresh as their callback.
        /// </summary>
        private void OnClanDonateFundsFail(int status, ResponseError code, ErrorMessage message)
        {
            Holder.SafeRelease(ref _donate);
            CoreGameUI.HideLoadingSplash();

            if (code == ResponseError.NotEnoughCurrency) // Недостаточно pumpkin для списания
            {
                PumpkinsPopup.Create();
            }
            else if (code == ResponseError.MaxClanCapacity) // POPUP_ERROR_MAXCLANCAPACITY - максимальное увеличение вместимости достигнуто
            {
                string text = Localization.GetText("events/halloween/popup_error_maxclancapacity");
                UniversalPopup.CreateSimple(text, Refresh);
            }
            else
            {
                string text = Localization.GetText("squad/unknown");
                UniversalPopup.CreateSimple(text, Refresh);
            }
        }

        /// <summary>
        /// A completed purchase may add pumpkins, so the buttons are re-evaluated; the product and
        /// the response are ignored.
        /// </summary>
        private void OnProductBoughtSuccess(MoneyController.Product product, VerifyPurchaseResponse responce)
        {
            Refresh();
        }
    }
}
