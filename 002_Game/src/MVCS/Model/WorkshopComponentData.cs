using System.Collections.Generic;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Workshop;
using Solvovel.CommonNative;
using Solvovel.App.Utils.Extensions;
using Scripts.Utils;

namespace MVCS.Model
{
  /// <summary>
  /// Wraps a server component description with client state: the shards held, the selected parts
  /// pack and the component's position in the server list. The model builds it with From, and
  /// Update applies each status message and resolves the selection again.
  /// </summary>
  public class WorkshopComponentData : WorkshopComponentMessage
  {
    public long AvailableAmount;
    public string SelectedItemId;
    private WorkshopComponentItemsMessage _cachedSelectedContract;
    public int Order;
    public bool SupportTutorialTarget;

    private readonly List<IdWithLong> _purchasePrice = new List<IdWithLong>();

    /// <summary>
    /// Выбранный набор деталей
    /// </summary>
    public WorkshopComponentItemsMessage SelectedComponent
    {
      get { return _cachedSelectedContract; }
    }


    public static WorkshopComponentData From(WorkshopComponentMessage data, int order)
    {
      return new WorkshopComponentData
      {
        Order = order,
        TotalAmount = data.TotalAmount,
        Components = data.Components,
        ShardId = data.ShardId,
        ShardType = data.ShardType,
        TotalPurchasePrices = data.TotalPurchasePrices,
        AvailableFromPlayerLevel = data.AvailableFromPlayerLevel,
        Tier = data.Tier,
        DefaultPackId = data.DefaultPackId
      };
    }

    /// <summary>
    /// With applySelectedShard the server's last produced pack becomes the selection; otherwise the
    /// current selection is looked up again.
    /// </summary>
    public WorkshopComponentData Update(WorkshopComponentStatusMessage componentData, bool applySelectedShard)
    {
      AvailableAmount = componentData.AvailableAmount;

      var selectedItemId = applySelectedShard ? componentData.LastPackId : SelectedItemId;
      UpdateSelectedContract(selectedItemId);
      return this;
    }

    /// <summary>
    /// Обновляем выбранный item
    /// Если выбор не был сделан из Фронта - используем иконку из последнего производства, или 1 шард
    /// </summary>
    public void UpdateSelectedContract(string selectedItemId)
    {
      // An empty id falls back to the first pack in Components; an id that matches no pack leaves
      // SelectedComponent null.
      if (selectedItemId.IsNullOrEmpty())
      {
        selectedItemId = Components.GetSafe(0).May(x => x.ItemId);
      }

      SelectedItemId = selectedItemId;
      _cachedSelectedContract = Components.Find(x => x.ItemId == SelectedItemId);
    }

    public bool CanBeAssembled()
    {
      return AvailableAmount >= TotalAmount;
    }

    /// <summary>
    /// Prices the missing shards as a share of each full price: with TotalAmount 10,
    /// AvailableAmount 4 and a full price of 300, the result is 300 * 6 / 10 = 180. Returns null
    /// when there are no prices.
    /// </summary>
    public List<IdWithLong> GetPurchasePrice()
    {
      if (TotalPurchasePrices.IsNullOrEmpty())
      {
        return null;
      }

      // One buffer is reused by every call, so a list returned earlier changes when this runs
      // again.
      _purchasePrice.Clear();
      var availableShards = TotalAmount - AvailableAmount;
      foreach (var totalPurchasePrice in TotalPurchasePrices)
      {
        var price = new IdWithLong
        {
          id = totalPurchasePrice.id,
          value = totalPurchasePrice.value * availableShards / TotalAmount,
        };
        _purchasePrice.Add(price);
      }
      
      return _purchasePrice;
    }


  }
}
