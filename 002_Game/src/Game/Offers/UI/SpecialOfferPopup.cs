/*
 * Shows a popup for one special offer, picking its prefab by the popup model's banner id, counting
 * down the offer's remaining time and running one purchase at a time. Create loads an id-to-prefab
 * map from Resources, asks it for an instance and calls Init, which takes the model's first offer,
 * builds the analytics record and fills in price and timer. Showing the window raises the model's
 * shown count, posts a mail message and marks the offer as read; hiding lowers the count and marks
 * the popup as read. While a purchase is in flight the buttons are locked and Close does nothing,
 * until OnPurchaseFinished unhooks its handler, unlocks and closes if the offer is sold.
 */
using System.Collections.Generic;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Offer;
using Game.Core;
using Game.Mail;
using Game.Offers;
using GameUI;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Offers.UI
{
    public class SpecialOfferPopup : Window
    {
        [SerializeField] private Text _timeLeft;
        [SerializeField] private PriceView _realPrice;
        [SerializeField] private Button _buyButton;
        [SerializeField] private Button _closeButton;
        [SerializeField] private GameObject _buyingView;

        /// <summary>
        /// Resources path of the asset that maps banner ids to popup prefabs; if it does not load,
        /// Create logs an error and shows nothing.
        /// </summary>
        private const string IdPrefabPathConfig = "UI/SpecialOfferPopups/SpecialOfferIdPrefabPathMap";
        private const string Source = "popup";
        private IOffer _offer;
        private OfferAnalytics _offerAnalytics;
        private IPurchase _purchase;
        private Popup _popupModel;
        /// <summary>
        /// Changed only through SetLocked, which also sets both buttons' interactability, so the
        /// flag and the buttons stay in step.
        /// </summary>
        private bool _locked;

        public static void Create(Popup popupModel)
        {
            var idPrefabMap = Resources.Load<SpecialOfferIdPrefabPathMap>(IdPrefabPathConfig);
            
            if (idPrefabMap == null)
            {
                Debug.LogErrorFormat("[SpecialOfferPopup] Someone stole our config at path {0}", IdPrefabPathConfig);
                return;
            }

            // Null when the banner id has no entry, and then no popup is shown.
            var instance = idPrefabMap.GetInstanceById(popupModel.BannerId);
            if (instance == null)
            {
                Debug.LogErrorFormat("[SpecialOfferPopup] No popup for id {0}", popupModel.BannerId);
                return;
            }
            
            instance.Init(popupModel);
        }
        
        public override void OnShow()
        {
            base.OnShow();
            
            _popupModel.ShownCount += 1;
            
            UISoundsController.instance.PlaySound(UISounds.PromoPopupShow);

            // Holds at most one currency, the one named by the real price when the offer is bought
            // with in-game currency; for other purchase models it stays empty, but the message is
            // still posted.
            var messages = new HashSet<Price.CurrencyType>();

            if (_offer.PurchaseModel == OfferPurchaseModel.ByInGameCurrency)
            {
                var ingameCurrency = _offer.RealPrice as InGameCurrency;
                if (ingameCurrency != null)
                {
                    var priceType = Price.CurrencyTypeByString(ingameCurrency.Type);
                    messages.Add(priceType);
                }
            }

            MailMessenger.AddMessageToInbox(new OptionalResourceMailMessage(messages));
            
            // A one-entry dictionary, since MarkOffersAsRead takes analytics keyed by offer id.
            var shownOfferIdAnalytics = new Dictionary<string, OfferAnalytics>(1);
            shownOfferIdAnalytics[_offer.Id] = _offerAnalytics;
            MenuContext.OfferManager.MarkOffersAsRead(shownOfferIdAnalytics);
        }

        public override void OnHide()
        {
            base.OnHide();
            _popupModel.ShownCount -= 1;
            // Checked here but not in OnShow, so hiding still works when the offer manager is
            // null.
            if (MenuContext.OfferManager != null)
            {
                MenuContext.OfferManager.MarkPopupAsRead(new HashSet<string> { _popupModel.Id });
            }
        }

        public override void OnDestroy()
        {
            // A purchase can still be pending when the window is destroyed; removing the handler
            // keeps Finished from calling into a destroyed popup.
            if (_purchase != null)
            {
                _purchase.Finished -= OnPurchaseFinished;
            }
            
            base.OnDestroy();
        }

        public void Buy()
        {
            // A second tap while a purchase is in flight is ignored.
            if (_locked) return;
            
            LaunchPurchase();
        }

        public override void Close()
        {
            // Closing is refused while a purchase object exists, including the auto-close from
            // LateUpdate when time runs out, so the popup stays until OnPurchaseFinished clears
            // _purchase.
            if (_locked || _purchase != null) return;
            
            base.Close();
        }

        private void LateUpdate()
        {
            // The TTL is divided by 1000 and rounded up, so 1500 becomes 2 and 1 becomes 1; the
            // value reaches 0 only when nothing is left.
            float seconds = Mathf.Ceil(_offer.GetTtl(ServerTimeUtils.currentServerTime) / 1000.0f);

            // Zero or negative remaining time asks to close; the text is still written this frame.
            if (seconds < Mathf.Epsilon)
            {
                Close();
            }
            
            _timeLeft.text = UIUtils.GetStringForSeconds(seconds);
        }

        private void Init(Popup popupModel)
        {
            _popupModel = popupModel;
            
            // Only the first offer of the model is used, so the model must hold at least one.
            _offer = _popupModel.Offers[0];
            _offerAnalytics = MakeAnalyticsInfo();
            _realPrice.SetModel(_offer.RealPrice);
            
            float seconds = Mathf.Ceil(_offer.GetTtl(ServerTimeUtils.currentServerTime) / 1000.0f);
            _timeLeft.text = UIUtils.GetStringForSeconds(seconds);
        }

        private void LaunchPurchase()
        {
            // The price is swapped for the buying indicator before the request; OnPurchaseFinished
            // swaps them back.
            _buyingView.SetActive(true);
            _realPrice.Hide();

            _purchase = MenuContext.OfferManager.PurchaseOffer(_offer, _offerAnalytics);
            
            // Locking and the Finished handler apply only when the manager returned a purchase
            // object.
            if (_purchase != null)
            {
                SetLocked(true);
                _purchase.Finished += OnPurchaseFinished;
            }
        }

        private void OnPurchaseFinished(IPurchase offer, PurchaseResult result, VerifyPurchaseResponse vpr)
        {
            _buyingView.SetActive(false);
            _realPrice.Show();
            
            // _purchase is cleared before Close is reached, because Close refuses while it is
            // non-null.
            _purchase.Finished -= OnPurchaseFinished;
            _purchase = null;
            
            SetLocked(false);
            // If the offer is not marked sold, the popup stays open with its buttons unlocked.
            if (_offer.Sold)
            {
                Close();
            }
        }

        private OfferAnalytics MakeAnalyticsInfo()
        {
            // Discount is stored as a whole percentage: a Discount of 0.347 becomes Round(34.7) =
            // 35.
            return new OfferAnalytics
            {
                discount = (int) Mathf.Round(100.0f * _offer.Discount),
                feedPosition = 0,
                popupId = _popupModel.Id,
                source = Source
            };
        }
        
        private void SetLocked(bool locked)
        {
            _locked = locked;
            _buyButton.interactable = !_locked;
            _closeButton.interactable = !_locked;
        }
    }
}
