/*
 * Confirmation popup that shows a text with a currency amount and icon set inside it, and reports
 * the choice through a promise. CreateConfirmation spawns the prefab and returns the promise at
 * once. OK resolves it with true, and any hide while it is still pending resolves it with false,
 * so the caller gets exactly one answer.
 */
namespace GameUI
{
    using System;
    using Game.Localization;
    using RSG;
    using UnityEngine;
    using UnityEngine.UI;
    using BattleMechs.Client.Message;

    public class TextAndCurrencyPopup : Window
    {
        private const string PrefabPath = "UI/Popups/TextAndCurrencyPopup";

        [SerializeField]
        private Text _textBeforeCurrency;

        [SerializeField]
        private Text _currencyValue;

        [SerializeField]
        private Image _currencyIcon;

        [SerializeField]
        private Text _textAfterCurrency;

        [SerializeField]
        private HorizontalButtonsForPopup _buttons;

        private Promise<bool> _promise;

        private string _localizedUnformattedText;
        private IdWithLong _price;

        public static IPromise<bool> CreateConfirmation(string mainText, IdWithLong price)
        {
            Promise<bool> promise = new Promise<bool>();
            TextAndCurrencyPopup popup = UIUtils.InstantinateElement(PrefabPath).GetComponent<TextAndCurrencyPopup>();
            popup._promise = promise;
            popup._price = price;
            popup._localizedUnformattedText = mainText;
            return promise;
        }

        public override void OnShow()
        {
            base.OnShow();

            // The text is split at "{0}", so "Buy for {0} now?" gives "Buy for " before the icon
            // and " now?" after it. Only the first two pieces are shown.
            var split = _localizedUnformattedText.Split(new[] { "{0}" }, StringSplitOptions.None);
            if (split.Length > 0)
            {
                _textBeforeCurrency.text = split[0];
            }

            _textAfterCurrency.text = split.Length > 1 ? split[1] : string.Empty;

            // The icon is chosen by the price id, and the value is printed as a plain number.
            ChangeIconById.Change(_currencyIcon.gameObject, _price.id);
            _currencyValue.text = _price.value.ToString();

            _buttons.AddButton(new ButtonForPopupParameters
            {
                OnClick = OnHideButtonClick,
                Text = Localization.Localize("Cancel").ToUpper(),
                Sound = UISounds.Cancel,
            });

            _buttons.AddButton(new ButtonForPopupParameters
            {
                Text = Localization.Localize("OK").ToUpper(),
                OnClick = OnOKButtonClick,
                Sound = UISounds.Click,
            });
        }

        public override void OnHide()
        {
            // A promise already resolved by OK is left as it is; any other hide answers false.
            if (_promise.CurState == PromiseState.Pending)
            {
                _promise.Resolve(false);
            }
            base.OnHide();
        }

        public override void OnOKButtonClick()
        {
            // Resolved before the base handler runs, so a later OnHide finds the promise no longer
            // pending.
            _promise.Resolve(true);
            base.OnOKButtonClick();
        }
    }
}
