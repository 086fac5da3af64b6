/*
 * Shows the contract list sorted by component Order and keeps each item's tutorial target in step
 * with the scroll viewport. SetData sorts the list in place and marks only the first entry as
 * supporting a tutorial target. It then binds the items, refreshes them with no viewport, and
 * captures the viewport rect. Later scroll changes recheck every item against that rect.
 * InitializeWithScrollRect must run before SetData, because UpdateViewPortRect reads the scroll
 * rect.
 */
using System.Collections.Generic;
using Solvovel.App.Components.Links.DataGroup;
using System.Linq;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace MVCS.View.Workshop.Widgets.WorkshopContracts {
  public class WorkshopContractsDataGroup : DataGroup<WorkshopComponentItemForSelection, WorkshopContractItem>, IComparer<WorkshopComponentItemForSelection> {
    public void InitializeWithScrollRect(ScrollRect scrollRect) {
      _scrollRect = scrollRect;
      _scrollRect.onValueChanged.MapListener(OnScrollChanged).DisposeWith(this);
    }

    void OnScrollChanged(Vector2 arg0) {
      UpdateItemsVisibility();
    }

    void UpdateItemsVisibility() {
      Items.ForEach(x => x.TryUpdateVisibility(_viewPort));
    }

    public void UpdateViewPortRect() {
      var corners = new Vector3[4];
      _scrollRect.viewport.GetWorldCorners(corners);
      // Corner 0 is bottom-left and corner 2 is top-right in world space, so their difference
      // gives the viewport's size.
      _viewPort = new Rect(corners[0], corners[2] - corners[0]);
    }
    
    private Rect? _viewPort;
    private ScrollRect _scrollRect;


    public override void SetData(IList<WorkshopComponentItemForSelection> data) {
      // The input must be a List; it is sorted in place, so the caller's list is reordered too.
      var sortedData = data as List<WorkshopComponentItemForSelection>;
      sortedData.Sort(this);
      InjectTutorial(data);
      base.SetData(data);
      // Visibility is first applied with no viewport, so every item is treated as visible, and
      // only then is the rect stored for scroll events.
      _viewPort = null;
      UpdateItemsVisibility();
      UpdateViewPortRect();
    }

    /// <summary>
    /// After sorting, the first component gets SupportTutorialTarget true and every other component
    /// gets false.
    /// </summary>
    private void InjectTutorial(IList<WorkshopComponentItemForSelection> data) {
      bool inject = false;
      for (int i = 0; i < data.Count; i++) {
        var item = data[i].Component;
        item.SupportTutorialTarget = false;
        if (!inject) {
          item.SupportTutorialTarget = inject = true;
        }
      }
    }

    public void SetSelected(WorkshopComponentItemForSelection data) {
      // A null argument deselects every item and also leaves tutorial targets unhidden, because
      // hideTutorialTarget becomes false.
      foreach (var item in Items)
        item.SetSelected(item.Data == data, data != null);
    }

    public int Compare(WorkshopComponentItemForSelection x, WorkshopComponentItemForSelection y) {
      // Ascending Order, so a component with Order 1 is listed before one with Order 2.
      var order = x.Component.Order.CompareTo(y.Component.Order);
      return order;
    }
  }
}
