/*
 * A roll button that carries a serialized open count. It shows that count in its label, the price
 * of that many opens and the currency icon, and DispatchEvent sends the count through OnOpen.
 */
using Game.Localization;
using Solvovel.App.Components.Widgets;
using Solvovel.App.Utils.Extensions;
using strange.extensions.signal.impl;
using Game;
using Game.Validation;
using UnityEngine;
using UnityEngine.UI;

namespace MVCS.View.Gacha.NewGacha.Widgets
{
    public class RollNewGachaButton : IconWidget
    {
        public readonly Signal<int> OnOpen = new Signal<int>();

        [SerializeField] private int _openCount;
        [SerializeField, ExpectNotNull] private Button _button;

        public Button Button => _button;

        public void UpdatePrice(CurrencyCount openPrice)
        {
            Label.text = Localization.LocalizeFormat("events/halloween/open_all", _openCount).ToUpper();
            // The shown price covers the whole batch, e.g. a price of 100 with _openCount 10 shows
            // 1000.
            Value.text = UIUtils.GetFormattedStringForMoney(openPrice.Count * _openCount);
            Icon.Change(UIUtils.GetCurrencyIconId(openPrice.CurrencyType), openPrice.CurrencyType.ToString());
        }

        public void DispatchEvent()
        {
            OnOpen.Dispatch(_openCount);
        }
    }
}
