using System;
using System.Collections.Generic;
using BattleMechs.Client.Message.Buff;
using Game.Core;
using MVCS.Definitions;
using MVCS.Model;
using Solvovel.App.Components.Links.Common;
using Solvovel.App.Utils.Extensions;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace MVCS.View.Gacha.Buffs.Widgets
{
    /// <summary>
    /// The buff shop's filter tabs: the Active mode offers its Active and Stored filters, the
    /// buff type modes their duration filters and All. Each tab counts the new buffs it lists.
    /// </summary>
    public class BuffShopFiltersWidget : MonoBehaviour
    {
        [Serializable]
        public class FilterTab
        {
            public BuffShopFilter Filter;
            public Button Button;
            public GameObject Selected;
            public Text Counter;
        }

        [SerializeField] private List<FilterTab> _tabs = new List<FilterTab>();

        public readonly Signal<FilterTab> OnSelect = new Signal<FilterTab>();

        private BuffShopMode _mode;

        private void Awake()
        {
            foreach (var tab in _tabs)
            {
                var clicked = tab;
                tab.Button.onClick.AddListener(() => OnSelect.Dispatch(clicked));
            }
        }

        public void SetModeAndFilter(BuffShopMode mode, BuffShopFilter filter)
        {
            _mode = mode;
            foreach (var tab in _tabs)
            {
                tab.Button.TrySetActive(IsOffered(mode, tab.Filter));
                tab.Selected.TrySetActive(tab.Filter == filter);
            }
        }

        /// <summary>
        /// Counts for the mode last set; a tab without new buffs hides its counter.
        /// </summary>
        public void UpdateCounters(bool ignoreActive)
        {
            foreach (var tab in _tabs)
            {
                var count = IsOffered(_mode, tab.Filter) ? CountNew(_mode, tab.Filter, ignoreActive) : 0;
                tab.Counter.TrySetActive(count > 0);
                tab.Counter.TrySetText(count.ToString());
            }
        }

        /// <summary>
        /// The new buffs among those the shop lists for a mode and filter: stored ones not yet
        /// seen, and running ones not yet seen unless ignoreActive.
        /// </summary>
        public static int CountNew(BuffShopMode mode, BuffShopFilter filter, bool ignoreActive)
        {
            var service = MenuContext.BuffShopService;
            if (service == null)
            {
                return 0;
            }

            List<BuffInfo> listed;
            if (mode == BuffShopMode.Active)
            {
                listed = filter == BuffShopFilter.Stored ? service.FindAll(BuffInfoExtensions.IsStored) : service.ActiveBuffs;
            }
            else
            {
                var range = filter == BuffShopFilter.All
                    ? BuffDurationRange.Any
                    : BuffDurationRangesDefinition.Create().GetRangeById(mode + "_" + filter);
                listed = service.FindAll(x => x.Type == mode.ToString() && range.Contains(x.Duration / 1000) &&
                                              (x.ShowInShop || x.IsStored()));
            }
            return listed.FindAll(x => x.IsNew() || (!ignoreActive && x.IsNewActive())).Count;
        }

        private static bool IsOffered(BuffShopMode mode, BuffShopFilter filter)
        {
            var activeFilter = filter == BuffShopFilter.Active || filter == BuffShopFilter.Stored;
            return (mode == BuffShopMode.Active) == activeFilter;
        }
    }
}
