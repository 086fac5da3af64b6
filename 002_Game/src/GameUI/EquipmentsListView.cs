/*
 * Scales each equipment item in the list by its distance from the list's own rectangle, and redoes
 * this after every scroll, resize and change of items, when it also marks the first and last
 * items. Clicks focus the clicked item. A double-click fires onSelectedItemDoubleClick only when
 * it lands on the item that is already selected. Clicks and double-clicks are ignored while the
 * list is scrolling. Focus animations take longer the farther they travel, at Config.FocusSpeed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Game.Logs;
using Game.Markup;
using Game.Repository;
using Game.Resource;

using MVCS.View.EquipmentStrip.Model;

using Solvovel.ResourceSystem;

using UnityEngine;
using UnityEngine.EventSystems;

namespace GameUI
{
    /// <summary>
    /// Unity adds an EquipmentsListViewConfig to the GameObject when it is missing; the Config
    /// property casts base.Config to that type.
    /// </summary>
    [RequireComponent(typeof(EquipmentsListViewConfig))]
    public class EquipmentsListView : ListView<EquipmentView, EquipmentStack>
    {
        /// <summary>
        /// Because of 'new', this hides the base ListView member of the same name, so a handler
        /// assigned through a ListView-typed reference is not the one invoked below.
        /// </summary>
        public new Action onSelectedItemDoubleClick { get; set; }

        private bool _showSelectedOnly;
        private EquipmentView _lastSelected;

        protected EquipmentsListViewConfig Config
        {
            get { return (EquipmentsListViewConfig) base.Config; }
        }

        private void UpdateItems()
        {
            Items.ForEach(UpdateItem);
        }

        private void UpdateItem(EquipmentView item)
        {
            // The distance is measured in content space, clamped to MaxFadeDistance and turned
            // into a ratio z from 0 to 1, so the scale blends from 1 at the center to Config.Scale
            // at the edge. Example: MaxFadeDistance 200, dist 100, Scale 0.6 gives z 0.5 and a
            // scale of 0.8.
            float dist = content.InverseTransformVector(GetWorldSpaceDistance(GetComponent<RectTransform>(), item.GetComponent<RectTransform>())).magnitude;

            float maxFadeDist = Config.MaxFadeDistance;
            if (dist > maxFadeDist)
            {
                dist = maxFadeDist;
            }
            float z = dist / maxFadeDist;

            item.Scale = (Config.Scale - 1) * z + 1;
        }

        protected override float ComputeFocusTime(Vector2 from, Vector2 to)
        {
            // Example: a 300-unit jump at a FocusSpeed of 600 takes 0.5 seconds.
            return (to - from).magnitude / Config.FocusSpeed;
        }

        public override void OnScroll(Vector2 value)
        {
            base.OnScroll(value);
            UpdateItems();
        }

        protected override void OnRectTransformDimensionsChange()
        {
            base.OnRectTransformDimensionsChange();
            UpdateItems();
        }

        protected override void OnItemsChanged()
        {
            base.OnItemsChanged();

            UpdateItems();

            List<EquipmentView> items = Items;
            for (int i = 0; i < items.Count; i++)
            {
                EquipmentView item = items[i];
                // A list with a single item marks it as both Head and Tail.
                item.Head = i == 0;
                item.Tail = i == items.Count - 1;
            }
        }

        protected override void OnItemClick(IListItemView<EquipmentStack> item)
        {
            if (Scrolling) { return; }

            int itemIndex = Items.FindIndex(i => i == item);
            FocusOn(itemIndex, true);
        }

        protected override void OnItemDoubleClick(IListItemView<EquipmentStack> item)
        {
            if (Scrolling) { return; }

            int itemIndex = Items.FindIndex(i => i == item);
            // A double-click on an item that is not selected only focuses it; the callback needs a
            // later double-click on the selected item.
            if (SelectedItemIndex != itemIndex)
            {
                FocusOn(itemIndex, true);
                return;
            }
            if (onSelectedItemDoubleClick != null)
            {
                onSelectedItemDoubleClick();
            }
        }

        #region Programmer Controls
        private bool IsSelectedIndexValid
        {
            get { return SelectedItemIndex >= 0 && SelectedItemIndex < Items.Count; }
        }

        public void ScrollNext()
        {
            FocusOn(SelectedItemIndex + 1, true);
        }

        public void ScrollPrevious()
        {
            FocusOn(SelectedItemIndex - 1, true);
        }
        #endregion
    }
}
