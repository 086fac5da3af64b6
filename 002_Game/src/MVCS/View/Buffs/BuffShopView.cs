/*
 * Renders the buff shop screen: a scrollable list of BuffListElement items, a title, an empty-list
 * hint, active-buff counters, and mode and filter widgets. Button presses and widget selections
 * are re-dispatched as signals, with widget items unwrapped to their mode or filter value. SetData
 * rebuilds the list from scratch. UpdateData keeps items in sync by matching buff Id. _elements
 * records the spawned items so they can be matched later.
 */
using System;
using System.Collections.Generic;
using GameUI;
using Game.Localization;
using Solvovel.App.Components.Links.Common;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;
using BattleMechs.Client.Message.Buff;
using MVCS.View.Gacha.Buffs.Widgets;
using Text = UnityEngine.UI.Text;


namespace MVCS.View.Buffs {
    public class BuffShopView : ScreenPartView {
        [SerializeField] private Button _backButton, _detailsButton;
        [SerializeField] private RectTransform _list;
        [SerializeField] private BuffShopFiltersWidget _filters;
        [SerializeField] private BuffShopModesWidget _modes;
        [SerializeField] private Text _title, _emptyListLbl;
        /// <summary>
        /// Every label in this array shows the same active-buff count.
        /// </summary>
        [SerializeField] private Text[] _activeBuffsCount;

        private const string ListItemPrefabPath = "UI/ListElements/BuffListElement";

        public readonly Signal OnBackClick = new Signal();
        public readonly Signal OnDetailsClick = new Signal();
        public readonly Signal<BuffInfo> OnBuffClick = new Signal<BuffInfo>();
        public readonly Signal<MVCS.Model.BuffShopMode> OnModeSelected = new Signal<MVCS.Model.BuffShopMode>();
        public readonly Signal<MVCS.Model.BuffShopFilter> OnFilterSelected = new Signal<MVCS.Model.BuffShopFilter>();

        /// <summary>
        /// The items spawned under _list, matched by Id when the data is refreshed.
        /// </summary>
        private List<BuffListElement> _elements = new List<BuffListElement>();

        protected override void OnRegister() {
            base.OnRegister();
            _backButton.onClick.MapListener(OnBackClick.Dispatch).DisposeWith(this);
            _detailsButton.onClick.MapListener(OnDetailsClick.Dispatch).DisposeWith(this);
            _modes.OnSelect.MapListener(x => {
                OnModeSelected.Dispatch(x.Mode);
            }).DisposeWith(this);
            _filters.OnSelect.MapListener(x => {
                OnFilterSelected.Dispatch(x.Filter);
            }).DisposeWith(this);
        }

        /// <summary>
        /// This destroys every child of _list before refilling it. The empty-list label shows when
        /// data has no entries.
        /// </summary>
        public void SetData(List<BuffInfo> data) {
            ClearList();
            FillList(data);
            _emptyListLbl.TrySetActive(data.Count <= 0);
        }

        public void UpdateData(List<BuffInfo> data) {
            // With nothing tracked yet, the list is filled; otherwise it is refreshed by Id.
            if (_elements.IsNullOrEmpty()) {
                FillList(data);
            } else {
                RefreshList(data);
            }

            _emptyListLbl.TrySetActive(data.Count <= 0);
        }

        public void SetCount(int count) {
            foreach (Text txt in _activeBuffsCount) {
                txt.text = count.ToString();
            }
        }

        /// <summary>
        /// Defaults are subtitle1 and the noBuffsTips hint. Active mode keeps subtitle1 and picks
        /// the hint by filter. Battle, Defence and Farm change only the title. Any other mode keeps
        /// both defaults.
        /// </summary>
        public void SetModeAndFilter(MVCS.Model.BuffShopMode mode, MVCS.Model.BuffShopFilter filter) {
            string titleLocKey = "buffs/shop/subtitle1";
            string hintLocKey = "buffs/shop/noBuffsTips";
            switch (mode) {
                case MVCS.Model.BuffShopMode.Active:
                    hintLocKey = filter == MVCS.Model.BuffShopFilter.Active ? "buffs/shop/activeTips" : "buffs/shop/availableTips";
                    break;
                case MVCS.Model.BuffShopMode.Battle:
                    titleLocKey = "buffs/shop/subtitle2";
                    break;
                case MVCS.Model.BuffShopMode.Defence:
                    titleLocKey = "buffs/shop/subtitle3";
                    break;
                case MVCS.Model.BuffShopMode.Farm:
                    titleLocKey = "buffs/shop/subtitle4";
                    break;
            }
            _title.TrySetText(Localization.GetText(titleLocKey, true));
            _emptyListLbl.TrySetText(Localization.GetText(hintLocKey, true));

            // The widgets are updated as well, so the highlighted tab and filter match the mode
            // and filter passed in.
            _modes.Select(mode);
            _filters.SetModeAndFilter(mode, filter);
        }

        public void UpdateModeCounters(bool ignoreActive = false) {
            _filters.UpdateCounters(ignoreActive);
            _modes.UpdateCounters(ignoreActive);
        }

        private void FillList(List<BuffInfo> data) {
            foreach (BuffInfo buff in data) {
                AddElement(buff);
            }
        }

        /// <summary>
        /// Items whose Id is in data are re-set up, and missing Ids get new items appended at the
        /// end. Existing items keep their position. If Ids repeat in data, the later entry re-sets
        /// up the same item instead of adding another.
        /// </summary>
        private void RefreshList(List<BuffInfo> data) {
            List<string> ids = new List<string>();
            foreach (BuffInfo buff in data) {
                BuffListElement el = _elements.Find(b => string.Equals(b.Id, buff.Id));
                if (el == null) {
                    AddElement(buff);
                } else {
                    el.Setup(buff);
                }
                ids.Add(buff.Id);
            }

            // Removed items are nulled rather than taken out during the loop, which keeps the
            // indices valid. RemoveAll then compacts the list.
            for (int i = 0; i < _elements.Count; ++i) {
                bool containedInData = ids.Exists(id => string.Equals(id, _elements[i].Id));
                if (containedInData) continue;

                _elements[i].Delete();
                _elements[i] = null;
            }
            _elements.RemoveAll(el => el == null);
        }

        private void ClearList() {
            // Every child of _list is destroyed, including any that _elements does not track.
            // Unity's Destroy takes effect at the end of the frame.
            foreach (RectTransform el in _list) {
                Destroy(el.gameObject);
            }
            _elements.Clear();
        }

        private void AddElement(BuffInfo buff) {
            BuffListElement el = UIUtils.InstantinateElement(ListItemPrefabPath).GetComponent<BuffListElement>();
            el.transform.SetParent(_list, false);
            el.Setup(buff);

            // The click dispatches the buff the item was created with, and later Setup calls do
            // not change it. The subscription is tied to the view's lifetime, not the item's.
            BuffInfo locBuff = buff;
            el.OnClick.MapListener(() => OnBuffClick.Dispatch(locBuff)).DisposeWith(this);
            _elements.Add(el);
        }
    }
}
