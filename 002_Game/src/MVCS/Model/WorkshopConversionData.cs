/*
 * Presents one conversion slot to the view. It holds references to the workshop model and to the
 * slot's data object, so setting SourceShardId or TargetShardId changes that shared slot. State
 * flags compare the slot's times with server time. Prices come from the slot or from the last
 * conversion message. The calculations find components in the model by shard id and pass their
 * tiers and amounts to the model's converter. ApplyModel must run before the other members, since
 * nearly all of them read the slot or the model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Workshop;
using Solvovel.App.Utils.Extensions;

namespace MVCS.Model
{
  public class WorkshopConversionData
  {
    private IWorkshopModel _model;

    public WorkshopSlotData SlotData { get; private set; }
    public WorkshopConversionMessage LastConversionMessage { get; set; }
    public int SlotId => SlotData.SlotId;

    public string SourceShardId
    {
      get { return SlotData.SourceShardId; }
      set { SlotData.SourceShardId = value; }
    }

    public string TargetShardId
    {
      get { return SlotData.ShardId; }
      set { SlotData.ShardId = value; }
    }

    public int TargetShardsAmount => SlotData.Amount;
    public long StartTime => SlotData.StartTime;
    public long ReadyTime => SlotData.ReadyTime;

    public IWorkshopLevelModel WorkshopLevel => _model;

    /// <summary>
    /// Running means started, with a nonzero duration and a ready time still ahead of server time.
    /// </summary>
    public bool ProducingNow => StartTime > 0 && StartTime != ReadyTime && ReadyTime > ServerTimeUtils.currentServerTime;

    /// <summary>
    /// Done means started, and either finished at once (start equals ready) or past its ready time.
    /// </summary>
    public bool ConversionDone => StartTime > 0 && (StartTime == ReadyTime || ReadyTime < ServerTimeUtils.currentServerTime);

    public bool CanProduce
    {
      get
      {
        // A running or finished conversion blocks a new one until the slot is reset; otherwise
        // both shards must be chosen.
        if (ProducingNow || ConversionDone)
        {
          return false;
        }

        return HasSourceShard && HasTargetShard;
      }
    }

    public bool HasSourceShard => !string.IsNullOrEmpty(SourceShardId);
    public bool HasTargetShard => !string.IsNullOrEmpty(TargetShardId);

    public CurrencyCount LastConversionPrice =>
      LastConversionMessage == null ? (CurrencyCount) null : Price(LastConversionMessage.PurchasePrice);

    public CurrencyCount SkipPrice => Price(SlotData.SkipPrices);

    public void ApplyModel(IWorkshopModel model, WorkshopSlotData slotData)
    {
      _model = model;
      SlotData = slotData;
    }

    /// <summary>
    /// Only the first entry is used; an empty list throws.
    /// </summary>
    public static CurrencyCount Price(List<IdWithLong> priceList)
    {
      return (CurrencyCount) priceList[0];
    }

    #region Calculations

    /// <summary>
    /// Изначальное количество целевых шардов, в зависимости от того, сколько всего доступно
    /// </summary>
    public int InitialTargetAmount(string shardId, string targetShardId)
    {
      var available = MaxTargetShardsAmount(shardId, targetShardId);
      return InitialSourceAmount(available);
    }

    /// <summary>
    /// Изначальное количество шадров, которое можно добавить в конвертор, в зависимости от того, сколько всего шардов в наличии
    /// </summary>
    private static int InitialSourceAmount(long available)
    {
      if (available < 10)
      {
        return (int) available;
      }

      if (available < 500)
      {
        return 10;
      }

      if (available < 5000)
      {
        return 100;
      }

      return 1000;
    }

    /// <summary>
    /// Кол-во имеющихся шардов
    /// </summary>
    public long AvailableShards(string shardId)
    {
      var shardsComponent = GetShardsComponent(shardId);
      return shardsComponent == null ? 0 : shardsComponent.AvailableAmount;
    }

    /// <summary>
    /// Максимальное кол-во шардов, которое можно получить из указанных
    /// </summary>
    public long MaxTargetShardsAmount(string sourceShardIs, string targetShardId)
    {
      var sourceComponent = GetShardsComponent(sourceShardIs);
      var targetShardComponent = GetShardsComponent(targetShardId);
      
      if (sourceComponent == null || targetShardComponent == null)
      {
        return 0;
      }

      var result =
        _model.Converter.CalcTargetShardsAmount(sourceComponent.Tier, sourceComponent.AvailableAmount,
          targetShardComponent.Tier);
      return result;
    }

    public long ShardsCapacity(string shardId)
    {
      var shardsComponent = GetShardsComponent(shardId);
      return shardsComponent == null ? 0 : shardsComponent.TotalAmount;
    }

    /// <summary>
    /// Null for an empty id or when the model has no component dictionary.
    /// </summary>
    private WorkshopComponentData GetShardsComponent(string shardId)
    {
      if (string.IsNullOrEmpty(shardId) || _model.Components == null)
      {
        return null;
      }

      return _model.Components.GetSafe(shardId);
    }

    /// <summary>
    /// Matches conversion slots by SlotId rather than by position; null when none matches.
    /// </summary>
    public WorkshopSlotData Slot(int slotId)
    {
      return _model.ConversionSlots.FirstOrDefault(slot => slot.SlotId == slotId);
    }

    #endregion
  }
}
