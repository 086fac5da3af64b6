/*
 * The workshop screen's tab bar, one tab per shard type. Each tab registers with a SelectGroup
 * and, when clicked, raises its type id, which the group feeds back into Select to pick the tab
 * holding that id. SetSelection is the ISelectable hook that switches the tab widget between its
 * selected and unselected looks.
 */
using System;
using MVCS.Model;
using Solvovel.App.Components;
using Solvovel.App.Components.Links;
using Solvovel.App.Components.Links.DataGroup;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using strange.extensions.signal.impl;
using UI_2._0.General.TabButtons;
using UnityEngine;

namespace MVCS.View.Workshop.Widgets
{
    public class WorkshopTabGroup : PredefinedDataGroup<WorkshopTabData, WorkshopTab>
    {
        public readonly SelectGroup<WorkshopTab> SelectGroup = new SelectGroup<WorkshopTab>();

        protected override void OnInitialize()
        {
            base.OnInitialize();
            SetupItem(SelectGroup.Register);
            SetupItem(item => item.OnSelected.MapListener(Select).DisposeWith(this));
        }

        public void Select(string tabId)
        {
            // Tabs match by TabId, which SetData copies from ShardType.
            SelectGroup.Select(tab => tab.TabId == tabId);
        }
    }


    public class WorkshopTab : LinkNode, ISelectable, IItemRenderer<WorkshopTabData>, IDisposable
    {
        public readonly Signal<string> OnSelected = new Signal<string>();
        public string TabId;


        private TabButton TabWidget => GetComponent<TabButton>(RootKey);
        
        /// <summary>
        /// This settings object is reused and overwritten on each SetData call.
        /// </summary>
        private TabWidgetSettings.TabSettings _settings = new TabWidgetSettings.TabSettings();
        
        
        protected override void OnInitialize()
        {
            base.OnInitialize();
            TabWidget.OnClicked += TabClickedHandler;
        }
        
        
        /// <summary>
        /// The widget's index argument is ignored; the tab reports its own id.
        /// </summary>
        private void TabClickedHandler(int index)
        {
            OnSelected.Dispatch(TabId);
        }


        public void SetSelection(bool isSelected)
        {
            if (isSelected) TabWidget.Select();
            else TabWidget.Unselect();
        }


        public void SetData(WorkshopTabData data)
        {
            // The same localization key is used for the disabled, selected and unselected text.
            _settings.DisabledTextKey = _settings.SelectedTextKey = _settings.UnselectedTextKey = data.LocalizationKey;
            TabWidget.Setup(_settings, true);
            TabId = data.ShardType;
        }


        public void Dispose()
        {
            // Unsubscribes the handler added in OnInitialize.
            TabWidget.OnClicked -= TabClickedHandler;
            this.DisposeBy();
        }
    }


    public class WorkshopTabData
    {
        public string ShardType;
        public string LocalizationKey;
    }
}
