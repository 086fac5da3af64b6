/*
 * Base for HUD currency counters, built on the mail-driven visibility of
 * MatchCurrencyStateDependentHudProvider. It owns the count text and stores its original color in
 * Awake. It can switch that text to a low-value color. Two helpers read flags from the panel state
 * of the last message received.
 */
using Core;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using UI.Battle.BattleCurrency;
using UnityEngine;
using UnityEngine.UI;

namespace UI.Battle.Resurrection
{
    public class MatchCurrency : MatchCurrencyStateDependentHudProvider
    {
    
        [SerializeField] private Text _currencyCount;
        private Color _defaultColor;
        [SerializeField]
        private Color _lowValueColor = Color.red;


        private void Awake()
        {
            _defaultColor = _currencyCount.color;
        }

        protected void SetLowOrDefaultColor(bool setDefaultColor)
        {
            // True applies _lowValueColor and false restores the color stored in Awake, whatever
            // the parameter name says.
            _currencyCount.color = setDefaultColor ? _lowValueColor : _defaultColor;
        }

        protected void SetText(string text)
        {
            _currencyCount.text = text;
        }

        /// <summary>
        /// True when the SpawnPanelShown bit is set in the panel state from the last message; other
        /// bits do not matter.
        /// </summary>
        protected bool PanelIsOpened => ((int)SpawnPanelStatusForCurrency.SpawnPanelShown & (int)CurrentPanelState) == (int)SpawnPanelStatusForCurrency.SpawnPanelShown;

        protected bool AllMechsAreDead => ((int)SpawnPanelStatusForCurrency.AllMechsAreDead & (int)CurrentPanelState) == (int)SpawnPanelStatusForCurrency.AllMechsAreDead;
    }
}
