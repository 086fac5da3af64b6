/*
 * Lists conversion shards in one of two orders, chosen on each SetData call. For source shards,
 * entries sort by AvailableAmount descending, with ties broken by Order ascending; otherwise they
 * sort by Order alone. The input must be a List, and it is sorted in place.
 */
using System.Collections.Generic;
using MVCS.Model;
using Solvovel.App.Components.Links.DataGroup;

namespace MVCS.View.Workshop.Widgets.WorkshopContracts {
  public class WorkshopConversionContractsDataGroup : DataGroup<WorkshopComponentData, WorkshopConversionContractItem>, IComparer<WorkshopComponentData> {
    private bool _isForSourceShard;

    public void SetData(IList<WorkshopComponentData> data, bool isForSourceShards) {
      // The flag is stored before sorting, because Compare reads it during the sort.
      _isForSourceShard = isForSourceShards;
      var sortedData = data as List<WorkshopComponentData>;
      sortedData.Sort(this);
      base.SetData(data);
    }

    public void SetSelected(WorkshopComponentData data) {
      // Exactly the items whose Data equals the argument show as selected; null selects none.
      foreach (var item in Items)
        item.SetSelected(item.Data == data);
    }

    public int Compare(WorkshopComponentData x, WorkshopComponentData y) {
      var order = _isForSourceShard
                    ? CompareAmount(x, y)
                    : CompareOrder(x, y);
      return order;
    }

    int CompareAmount(WorkshopComponentData x, WorkshopComponentData y) {
      // Negating reverses the order. With 5 and 2 available, CompareTo gives 1, which becomes -1,
      // so the shard with 5 comes first.
      var result = x.AvailableAmount.CompareTo(y.AvailableAmount) * -1;
      return result == 0 ? CompareOrder(x, y) : result;
    }

    int CompareOrder(WorkshopComponentData x, WorkshopComponentData y) {
      return x.Order.CompareTo(y.Order);
    }
  }
}
