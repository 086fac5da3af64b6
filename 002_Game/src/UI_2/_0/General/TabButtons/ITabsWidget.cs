/*
 * Tab widget contract: ResetSettings applies the settings, tabs are selected, disabled or enabled
 * by index, and a strange Signal carrying an int reports selection.
 */
using UnityEngine;
using strange.extensions.signal.impl;

namespace UI_2._0.General.TabButtons
{
    public interface ITabsWidget
    {
        Signal<int> OnTabSelected { get; }

        void ResetSettings(TabWidgetSettings settings);
        void SelectTab(int index);
        void DisableTab(int index);
        void EnableTab(int index);
        void SetActive(bool active);
        int GetTabCount();
    }
}
