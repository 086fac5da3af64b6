/*
 * Builds tab buttons from a TabWidgetSettings asset and tracks which tab is selected. BuildTabs
 * creates one button per entry, keys it by its configured Index and selects the first entry.
 * Clicks, SelectTab calls and lock changes then go through that index map, and OnTabSelected
 * reports the chosen index. When no settings are assigned, the widget hides itself.
 */
using System.Collections.Generic;
using Game.Common;
using Solvovel.App.Utils.Extensions;
using HeurekaGames;
using UnityEngine;
using strange.extensions.signal.impl;

namespace UI_2._0.General.TabButtons
{
    public class TabsWidget : MonoBehaviour, ITabsWidget
    {
        [Header("Optional")]
        [SerializeField] private TabWidgetSettings _settings;
        
        /// <summary>
        /// Dispatched with the selected index on every successful SelectTab, unless withEvent is
        /// false.
        /// </summary>
        private readonly Signal<int> _onTabSelected = new Signal<int>();

        private Dictionary<int, ITabButton> _tabButtons;
        
        private bool _isInited;

        public Signal<int> OnTabSelected
        {
            get { return _onTabSelected; }
        }

        /// <summary>
        /// Holds the configured Index value, not the array position, and is -1 while nothing has
        /// been selected.
        /// </summary>
        public int CurrentTabIndex { get; private set; }
        
        /// <summary>
        /// Skips building when Initialize has already run, so an earlier direct call isn't
        /// repeated.
        /// </summary>
        public void Awake()
        {
            if (!_isInited)
            {
                Initialize();
            }
        }

        public void Initialize()
        {
            if (_settings == null)
            {
                gameObject.SetActive(false);
                return;
            }

            BuildTabs();

            _isInited = true;
        }

        /// <summary>
        /// The same asset reference returns without rebuilding. A different one rebuilds every
        /// button and reselects the first tab.
        /// </summary>
        public void ResetSettings(TabWidgetSettings settings)
        {
            if (_settings == settings)
            {
                return;
            }

            _settings = settings;
            BuildTabs();
        }

        /// <summary>
        /// Destroys and forgets the old buttons before creating new ones. For example, entries with
        /// Index 3 and 7 produce keys 3 and 7, CurrentTabIndex becomes 3, and SelectTab(3)
        /// dispatches 3. A repeated Index replaces the earlier map entry.
        /// </summary>
        private void BuildTabs()
        {
            CurrentTabIndex = -1;
            
            gameObject.SetActive(true);
            
            if (_tabButtons == null)
            {
                _tabButtons = new Dictionary<int, ITabButton>();
            }
            else
            {
                foreach (var tabButton in _tabButtons.Values)
                {
                    tabButton.Destroy();
                }
                _tabButtons.Clear();
            }

            for (var i = 0; i < _settings.Tabs.Length; i++)
            {
                var tabSettings = _settings.Tabs[i];

                var prefab = tabSettings.OverridePrefab == null ? _settings.TabPrefab : tabSettings.OverridePrefab;
                
                var tabButton = Iface.FindIface<ITabButton>(Instantiate(prefab, transform));
                // A prefab without an ITabButton ends the build here, before the final selection.
                if (tabButton == null) return;

                tabButton.Setup(tabSettings, _settings.LocalizeStrings);

                tabButton.OnClicked += SelectTab;
                _tabButtons[tabButton.Index] = tabButton;

                if (CurrentTabIndex == -1)
                {
                    CurrentTabIndex = _settings.Tabs[0].Index;
                }
            }

            SelectTab(CurrentTabIndex);
        }

        /// <summary>
        /// Builds the tabs lazily if needed; an unknown index yields null.
        /// </summary>
        private ITabButton GetTab(int index)
        {
            if (_tabButtons == null)
            {
                BuildTabs();
            }

            return _tabButtons.ContainsKey(index) ? _tabButtons[index] : null;
        }

        public void SelectTab(int indexToSelect)
        {
            SelectTab(indexToSelect, true);
        }

        /// <summary>
        /// Unknown indexes are ignored and raise no event. The new tab is selected first. The
        /// previous tab is unselected only if it differs and is still Selected, so a previous tab
        /// that was disabled or loading keeps its state.
        /// </summary>
        public void SelectTab(int indexToSelect, bool withEvent)
        {
            if (_tabButtons == null)
            {
                BuildTabs();
            }

            ITabButton tabButton;
            if (_tabButtons.TryGetValue(indexToSelect, out tabButton))
            {
                tabButton.Select();

                if (indexToSelect != CurrentTabIndex && 
                    _tabButtons.TryGetValue(CurrentTabIndex, out tabButton) &&
                    tabButton.State == TabButtonState.Selected)
                {
                    tabButton.Unselect();
                }

                CurrentTabIndex = indexToSelect;

                if (withEvent)
                {
                    OnTabSelected.Dispatch(indexToSelect);
                }
            }
        }

        public void DisableTab(int index)
        {
            GetTab(index).May(x => x.Disable());
        }

        public void ShowLoadingTab(int index)
        {
            GetTab(index).May(x => x.ShowLoading());
        }
        
        /// <summary>
        /// Only Loading or Disabled tabs are reset to Unselected; a Selected tab is left as it is.
        /// </summary>
        public void EnableTab(int index)
        {
            GetTab(index).May(x =>
            {
                if (x.State == TabButtonState.Loading || x.State == TabButtonState.Disabled)
                {
                    x.Unselect();   
                }
            });
        }
        
        public void SetActive(bool active)
        {
            gameObject.SetActive(active);
        }
        
        public void SetTabsInteractable(bool interactable)
        {
            foreach (var tabButton in _tabButtons.Values)
            {
                tabButton.SetInteractable(interactable);
            }
        }
        
        public void SetTabsTransparent(bool isLocked)
        {
            foreach (var tabButton in _tabButtons.Values)
            {
                tabButton.SetTransparent(isLocked);
            }
        }
        
        /// <summary>
        /// Locking disables the tab. Unlocking restores Selected for the current tab and Unselected
        /// for any other. SetInteractable runs last because the state calls reset only
        /// interactable.
        /// </summary>
        public void SetTabLock(int index, bool isLocked)
        {
            var tab = GetTab(index);
            if (tab == null) return;

            if (isLocked)
            {
                tab.Disable();
            }
            else if (CurrentTabIndex == index)
            {
                tab.Select();
            }
            else
            {
                tab.Unselect();
            }
            
            tab.SetInteractable(!isLocked);
        }

        /// <summary>
        /// Counts the configured entries, not the buttons that were built.
        /// </summary>
        public int GetTabCount()
        {
            return _settings.Tabs.Length;
        }
    }
}
