using System;
using System.Collections.Generic;
using MVCS.Model;
using Solvovel.App.Components.Links.Common;
using Solvovel.App.Utils.Extensions;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace MVCS.View.Gacha.Buffs.Widgets
{
    /// <summary>
    /// The buff shop's mode tabs: each tab picks a mode, marks itself when its mode is shown and
    /// counts the new buffs of its mode.
    /// </summary>
    public class BuffShopModesWidget : MonoBehaviour
    {
        [Serializable]
        public class ModeTab
        {
            public BuffShopMode Mode;
            public Button Button;
            public GameObject Selected;
            public Text Counter;
        }

        [SerializeField] private List<ModeTab> _tabs = new List<ModeTab>();

        public readonly Signal<ModeTab> OnSelect = new Signal<ModeTab>();

        private void Awake()
        {
            foreach (var tab in _tabs)
            {
                var clicked = tab;
                tab.Button.onClick.AddListener(() => OnSelect.Dispatch(clicked));
            }
        }

        public void Select(BuffShopMode mode)
        {
            foreach (var tab in _tabs)
            {
                tab.Selected.TrySetActive(tab.Mode == mode);
            }
        }

        /// <summary>
        /// Each tab counts the new buffs of the list its mode opens on (active buffs for the
        /// Active mode, every buff of the type otherwise); a tab without new buffs hides its
        /// counter.
        /// </summary>
        public void UpdateCounters(bool ignoreActive)
        {
            foreach (var tab in _tabs)
            {
                var filter = tab.Mode == BuffShopMode.Active ? BuffShopFilter.Active : BuffShopFilter.All;
                var count = BuffShopFiltersWidget.CountNew(tab.Mode, filter, ignoreActive);
                tab.Counter.TrySetActive(count > 0);
                tab.Counter.TrySetText(count.ToString());
            }
        }
    }
}
