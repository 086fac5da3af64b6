/*
 * Offers two store products, set by the _leftSku and _rightSku fields, for buying the festival
 * currency. Start looks both products up, fills their amount and localized price labels, and
 * listens for product updates, which refresh only the prices. Each buy click first checks that the
 * PUMPKIN currency is active and shows an error popup if it is not. Otherwise it starts the
 * purchase, tagged with a payment source derived from the current screen.
 */
using UnityEngine;
using UnityEngine.UI;

using Game.Localization;
using Game.Core;
using MoneyController = Game.MoneyController;

namespace GameUI
{
    public class PumpkinsPopup : Window
    {
        private const string _currencyId = "PUMPKIN";
        private const string _keyErrorCurrencyIsNotActive = "events/halloween/popup_error_buycurrencyunavailable";
        private const string _halloweenScreenSourceKey = "Chest";

        [SerializeField][Header("Left")] private string _leftSku;
        [SerializeField] private Text _leftCount;
        [SerializeField] private Text _leftPrice;
        [SerializeField][Header("Right")] private string _rightSku;
        [SerializeField] private Text _rightCount;
        [SerializeField] private Text _rightPrice;

        MoneyController.Product _leftProduct;
        MoneyController.Product _rightProduct;

        /// <summary>
        /// No state is passed in; the popup is built from its prefab and set up in Start.
        /// </summary>
        public static PumpkinsPopup Create()
        {
            var popup = UIUtils.InstantinateElement("UI/Popups/PumpkinsPopup").GetComponent<PumpkinsPopup>();
            return popup;
        }

        public override void Start()
        {
            base.Start();

            _leftProduct = MoneyController.ProductBySku(_leftSku);
            _rightProduct = MoneyController.ProductBySku(_rightSku);

            _leftCount.text = UIUtils.GetFormattedStringForMoney(_leftProduct.Amount);
            _leftPrice.text = _leftProduct.LocalizedPrice;

            _rightCount.text = UIUtils.GetFormattedStringForMoney(_rightProduct.Amount);
            _rightPrice.text = _rightProduct.LocalizedPrice;

            // Subscribed in Start and removed in OnDestroy, so the listener covers the popup's
            // whole lifetime rather than show and hide.
            ApplicationContext.MoneyController.onProductsUpdated += OnProductsUpdated;
        }

        public override void OnDestroy()
        {
            ApplicationContext.MoneyController.onProductsUpdated -= OnProductsUpdated;
            base.OnDestroy();
        }

        /// <summary>
        /// Only prices are redrawn; the amount labels keep the values set in Start.
        /// </summary>
        protected void OnProductsUpdated()
        {
            _leftPrice.text = _leftProduct.LocalizedPrice;
            _rightPrice.text = _rightProduct.LocalizedPrice;
        }
        
        /// <summary>
        /// Both buy handlers check the currency again at click time, so a festival currency that
        /// stopped being active after the popup opened blocks the purchase.
        /// </summary>
        public void BuyRightClick()
        {
            if (!MenuContext.FestivalManager.IsCurrencyActive(_currencyId))
            {
                UniversalPopup.CreateSimple(Localization.GetText(_keyErrorCurrencyIsNotActive), null);
                return;
            }

            ApplicationContext.MoneyController.PurchaseProduct(_rightProduct, string.Empty, _paymentSource);
        }

        public void BuyLeftClick()
        {
            if (!MenuContext.FestivalManager.IsCurrencyActive(_currencyId))
            {
                UniversalPopup.CreateSimple(Localization.GetText(_keyErrorCurrencyIsNotActive), null);
                return;
            }

            ApplicationContext.MoneyController.PurchaseProduct(_leftProduct, string.Empty, _paymentSource);
        }

        /// <summary>
        /// Purchases made while the Halloween screen is current are tagged "Chest"; from any other
        /// screen the tag is the name of that screen type's enum value.
        /// </summary>
        private string _paymentSource
        {
            get
            {
                return CoreGameUI.UIRoot.ScreensManager.currentScreen.ScreenType == ScreensManager.Screens.Halloween ? _halloweenScreenSourceKey : CoreGameUI.UIRoot.ScreensManager.currentScreen.ScreenType.ToString();
            }
        }
    }
}
