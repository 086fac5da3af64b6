/*
 * Scroll list contract: Setup binds the parameters and an IDynamicDataGroup that builds the item
 * views, then callers center on or scroll to an item index and report viewport or item size
 * changes.
 */
using System;
using System.Collections.Generic;
using Solvovel.App.Components.Links.DataGroup;
using RSG;
using UnityEngine;

namespace WWR.UI.Components
{
    public interface IDynamicScrollAdapter
    {
        void Setup(DynamicScrollParams parameters, IDynamicDataGroup adapter);

        void CenterOn(int index);

        void CenterOn(int index, float viewportPivot, float itemPivot);

        /// <summary>
        /// If omitted, both pivot arguments default to 0.5.
        /// </summary>
        void SmoothCenterOn(int itemIndex, float duration, float container01 = 0.5f, float item01 = 0.5f);

        event Action<int> OnSmoothScrollComplete;

        event Action<List<GameObject>> OnClearItemViews;

        void ScrollTo(int itemIndex, float normalizedOffsetFromViewportStart, float normalizedPositionOfItemPivotToUse);

        void UpdateViewSize();

        /// <summary>
        /// Each tuple pairs an item index with a float size.
        /// </summary>
        void OnItemSizeChanged(List<RSG.Tuple<int, float>> items);
    }
}
