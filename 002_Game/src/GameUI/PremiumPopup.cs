/*
 * Premium offer window with two purchase buttons, priced from a serialized SKU list. Create picks
 * the prefab from the Premium20Enabled flag. It then calls Set to store the source, battle id and
 * battle bonus before Unity calls Start. Start subscribes to mail, loads the products, fills the
 * bonus texts and adds the two buttons. The cancel path buys product 0 and the OK path buys
 * product 1, each after the base close. A products-updated message reloads the prices, a
 * promo-finished message closes the window, and OnHide removes both subscriptions.
 */
using System.Collections.Generic;
using Game.Core;
using Game.Mail;
using UnityEngine;
using UnityEngine.UI;
using MoneyController = Game.MoneyController;
using PurchasePayload = Game.PurchasePayload;

namespace GameUI
{
    public class PremiumPopup : Window, IMailSubscriber<PromoFinishedMailMessage>, IMailSubscriber<ProductsUpdatedMailMessage>
    {
        public BaseButtonsForPopup buttons;
        [SerializeField]
        private List<string> _premiumProductsSku;

        private const string premiumPopupPath = "UI/Popups/PremiumPopup";
        private const string premiumPopup20Path = "UI/Popups/PremiumPopup_NEW";

        private string _source;
        private string _battleId;

        /// <summary>
        /// True when either battle bonus is positive. It decides whether Start shows the bonus
        /// panel and enlarges the main panel.
        /// </summary>
        private bool _withBonus;
        private int _battleBonusSC;
        private int _battleBonusExp;

        private ButtonForPopup _premiumButton0;
        private ButtonForPopup _premiumButton1;
        private List<MoneyController.Product> _premiumProducts;

        public static PremiumPopup Create(string source, string battleId, int bonusSC, int bonusXP)
        {
            var enabled20 = Player.CustomParamsData.Premium20Enabled;
            // With the flag on, the PremiumPopup_NEW prefab is used instead of the standard one.
            var path = enabled20 ? premiumPopup20Path : premiumPopupPath;

            var popup = UIUtils.InstantinateElement(path).GetComponent<PremiumPopup>();
            // Set runs right after instantiation. Start runs later, so Start already sees the
            // stored bonus values.
            popup.Set(source, battleId, bonusSC, bonusXP);
            return popup;
        }

        public static PremiumPopup Create(string source, string battleId)
        {
            // Zero bonuses make _withBonus false, so the battle bonus panel stays hidden.
            return Create(source, battleId, 0, 0);
        }

        public static PremiumPopup Create(string source)
        {
            return Create(source, string.Empty);
        }

        public override void Start()
        {
            base.Start();

            MailMessenger.Subscribe<PromoFinishedMailMessage>(this);
            MailMessenger.Subscribe<ProductsUpdatedMailMessage>(this);

            _premiumProducts = MoneyController.GetProductsBySku(_premiumProductsSku);

            // Shows the player's premium percentages, so a value of 50 prints "+50%".
            _bonusSCText.text = string.Format("+{0}%", Player.premiumPlusSC);
            _bonusXPText.text = string.Format("+{0}%", Player.premiumPlusXP);

            if (_withBonus)
            {
                _battleBonusPanel.SetActive(true);
                _battleBonusSCText.text = UIUtils.GetFormatedStringForBigValues(_battleBonusSC);
                _battleBonusExpText.text = UIUtils.GetFormatedStringForBigValues(_battleBonusExp);
                // Keeps the panel's width and sets its height to the serialized override, so the
                // extra bonus rows fit.
                _mainPanel.sizeDelta = new Vector2(_mainPanel.sizeDelta.x, _battleBonusWindowsHeightOverride);
            }
            else
            {
                _battleBonusPanel.SetActive(false);
            }

            // The first button is wired to OnCancelButtonClick, which buys product 0. The second
            // is wired to OnOKButtonClick, which buys product 1.
            _premiumButton0 = buttons.AddButton(new ButtonForPopupParameters
            {
                Text = _premiumProducts[0].LocalizedPrice,
                Decision = ButtonDecisionColor.Good,
                OnClick = OnCancelButtonClick,
                PrefabPath = _buttonPrefabPath
            });
            _premiumButton1 = buttons.AddButton(new ButtonForPopupParameters
            {
                Text = _premiumProducts[1].LocalizedPrice,
                Decision = ButtonDecisionColor.Good,
                OnClick = OnOKButtonClick,
                PrefabPath = _buttonPrefabPath
            });
        }

        public override void OnHide()
        {
            MailMessenger.Unsubscribe<PromoFinishedMailMessage>(this);
            MailMessenger.Unsubscribe<ProductsUpdatedMailMessage>(this);
            base.OnHide();
        }

        public void Set(string source, string battleId, int bonusSC, int bonusXP)
        {
            _source = source;
            _battleId = battleId;

            // For example, bonusSC 0 and bonusXP 120 gives true. Only two zeros, or two negatives,
            // give false.
            _withBonus = bonusSC > 0 || bonusXP > 0;
            _battleBonusSC = bonusSC;
            _battleBonusExp = bonusXP;
        }

        public override void OnCancelButtonClick()
        {
            // The base close runs first, then the purchase. The payload carries an empty first
            // value, the battle id and the source.
            base.OnCancelButtonClick();

            ApplicationContext.MoneyController.PurchaseProduct(_premiumProducts[0], new PurchasePayload("", _battleId, _source));
        }

        public override void OnOKButtonClick()
        {
            base.OnOKButtonClick();

            ApplicationContext.MoneyController.PurchaseProduct(_premiumProducts[1], new PurchasePayload("", _battleId, _source));
        }

        public void MailReceived(PromoFinishedMailMessage message)
        {
            Close();
        }

        public void MailReceived(ProductsUpdatedMailMessage message)
        {
            // Reloads the products from the same SKUs and rewrites both button labels, so the
            // prices follow the latest store data.
            _premiumProducts = MoneyController.GetProductsBySku(_premiumProductsSku);
            _premiumButton0.SetText(_premiumProducts[0].LocalizedPrice);
            _premiumButton1.SetText(_premiumProducts[1].LocalizedPrice);
        }

        [SerializeField]
        private RectTransform _mainPanel;

        [SerializeField]
        private Text _bonusSCText;
        [SerializeField]
        private Text _bonusXPText;

        [SerializeField]
        private GameObject _battleBonusPanel;
        [SerializeField]
        private Text _battleBonusSCText;
        [SerializeField]
        private Text _battleBonusExpText;
        [SerializeField]
        private int _battleBonusWindowsHeightOverride;

        [SerializeField]
        private Text _silverOriginalPriceText;
        [SerializeField]
        private Text _goldOriginalPriceText;
        [SerializeField]
        private GameObject _saleStripe;

        [SerializeField]
        private string _buttonPrefabPath = "UI/Popups/ButtonForPopupGreen";

        private const string _originalPriceText = "special/lunar_original_price_text";
    }
}
