/*
 * Shows a popup that compares an active buff with a conflicting one, each as a pair of current and
 * new values. Each new value is tinted by whether it matches or beats the current one. Close and
 * cancel both raise OnCloseClick, and buy and get-for-free both raise OnBuyClick. The button
 * subscriptions live as long as the view. Create only instantiates the prefab; a caller then
 * supplies both buffs through SetData.
 */
using System;
using GameUI;
using MVCS.Definitions;
using Solvovel.App.Components.Links.Common;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;
using WWR.UI.Components;

namespace MVCS.View.Buffs {
    public class BuffConflictPopupView : WindowLinkView {
        /// <summary>
        /// Two buttons feed each signal, so a listener cannot tell close from cancel, or buy from
        /// get-for-free.
        /// </summary>
        [SerializeField] private Button _closeButton, _cancelButton, _buyButton, _getForFreeButton;
        [SerializeField] private GameObject _icon;
        [SerializeField] private TintSwitcher _color;
        [SerializeField] private Text _time, _newTime;
        [SerializeField] private Text _personal, _newPersonal;
        [SerializeField] private Text _clan, _newClan;
        [SerializeField] private Text _price;
        /// <summary>
        /// ChooseColor picks one of these for the three "new" labels only; the current-value labels
        /// keep their prefab color.
        /// </summary>
        [SerializeField] private Color _goodChangeColor, _badChangeColor;

        private const string PrefabPath = "UI/Popups/BuffConflictPopup";
        private const string PercentageFormat = "{0}%";

        public readonly Signal OnCloseClick = new Signal();
        public readonly Signal OnBuyClick = new Signal();

        public static void Create() {
            UIUtils.InstantinateElement(PrefabPath);
        }

        protected override void OnRegister() {
            _closeButton.onClick.MapListener(OnCloseClick.Dispatch).DisposeWith(this);
            _cancelButton.onClick.MapListener(OnCloseClick.Dispatch).DisposeWith(this);
            _buyButton.onClick.MapListener(OnBuyClick.Dispatch).DisposeWith(this);
            _getForFreeButton.onClick.MapListener(OnBuyClick.Dispatch).DisposeWith(this);
        }

        /// <summary>
        /// Percentages are shown and compared by magnitude through Math.Abs. For example, active
        /// -10 and conflicted 15 display as 10% and 15%, and since 15 &gt;= 10 the new label gets
        /// the good color.
        /// </summary>
        public void SetData(BattleMechs.Client.Message.Buff.BuffInfo activeBuff, BattleMechs.Client.Message.Buff.BuffInfo conflictedBuff) {
            ChangeIconById.Change(activeBuff.GetIconId(), _icon);
            _color.SetTint(activeBuff.Type, null);
            long activeTime = activeBuff.GetElapsedTimeInSeconds();
            // Duration is divided by 1000 to get seconds, with integer truncation: 1500 becomes 1.
            // The active side instead uses the elapsed time already in seconds.
            long conflictedTime = conflictedBuff.Duration / 1000;
            _time.TrySetText(UIUtils.GetPromoStringForSeconds(activeTime));
            _newTime.TrySetText(UIUtils.GetPromoStringForSeconds(conflictedTime));
            // The comparison is >=, so an equal new value counts as a good change.
            _newTime.TrySetColor(ChooseColor(conflictedTime >= activeTime));
            _personal.TrySetText(string.Format(PercentageFormat, Math.Abs(activeBuff.Percentage)));
            _newPersonal.TrySetText(string.Format(PercentageFormat, Math.Abs(conflictedBuff.Percentage)));
            _newPersonal.TrySetColor(ChooseColor(Math.Abs(conflictedBuff.Percentage) >= Math.Abs(activeBuff.Percentage)));
            _clan.TrySetText(string.Format(PercentageFormat, Math.Abs(activeBuff.ClanPercentage)));
            _newClan.TrySetText(string.Format(PercentageFormat, Math.Abs(conflictedBuff.ClanPercentage)));
            _newClan.TrySetColor(ChooseColor(Math.Abs(conflictedBuff.ClanPercentage) >= Math.Abs(activeBuff.ClanPercentage)));
            // Expects at least one entry in Prices; only the first price is shown.
            _price.TrySetText(UIUtils.GetFormattedStringForMoney(conflictedBuff.Prices[0].value));
            // Exactly one of the two purchase buttons is visible: get-for-free when the
            // conflicting buff is stored, buy otherwise.
            _getForFreeButton.gameObject.TrySetActive(conflictedBuff.IsStored());
            _buyButton.gameObject.TrySetActive(!conflictedBuff.IsStored());
        }

        private Color ChooseColor(bool isGood) {
            return isGood ? _goodChangeColor : _badChangeColor;
        }
    }
}
