/*
 * Shows filtered-out workshop components sorted by Order ascending; SetData reorders the caller's
 * list in place, so it must be a List before the items are bound.
 */
using System.Collections.Generic;
using MVCS.Model;
using Solvovel.App.Components.Links.DataGroup;

namespace MVCS.View.Workshop.Widgets.WorkshopContracts {
  public class WorkshopFilteredOutDataGroup : DataGroup<WorkshopComponentData, WorkshopFilteredOutItem>, IComparer<WorkshopComponentData> {
    public override void SetData(IList<WorkshopComponentData> data) {
      (data as List<WorkshopComponentData>).Sort(this);
      base.SetData(data);
    }

    public int Compare(WorkshopComponentData x, WorkshopComponentData y) {
      return x.Order.CompareTo(y.Order);
    }
  }
}
