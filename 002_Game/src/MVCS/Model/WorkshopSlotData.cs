/*
 * Client state for a production or conversion slot: the server's slot fields, plus the workshop
 * level they were applied with and the component resolved for the slot's pack. GetSlotState
 * derives the status from these.
 */
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Workshop;
using Solvovel.CommonNative;
using UnityEngine;

namespace MVCS.Model
{
  public class WorkshopSlotData : WorkshopSlotStatusMessage
  {
    public int WorkshopLevel;
    public WorkshopComponentData ComponentData;

    public bool SupportTutorialTarget;

    public static WorkshopSlotData From(WorkshopSlotStatusMessage slot, int workshopLevel)
    {
      return new WorkshopSlotData().Apply(slot, workshopLevel);
    }

    /// <summary>
    /// Overwrites every message field and the level, but keeps ComponentData, which the model
    /// resolves after this call.
    /// </summary>
    public WorkshopSlotData Apply(WorkshopSlotStatusMessage slot, int workshopLevel)
    {
      Amount = slot.Amount;
      AvailableFromLevel = slot.AvailableFromLevel;
      ItemId = slot.ItemId;
      ReadyTime = slot.ReadyTime;
      ShardId = slot.ShardId;
      SlotId = slot.SlotId;
      SkipPrices = slot.SkipPrices;
      SourceShardAmount = slot.SourceShardAmount;
      SourceShardId = slot.SourceShardId;
      LastOrderedItemId = slot.LastOrderedItemId;
      StartTime = slot.StartTime;
      WorkshopLevel = workshopLevel;

      return this;
    }
    
    /// <summary>
    /// Checks run in order: Locked wins over time, and a future ready time means InProgress. With
    /// no ItemId, a resolved component means Retry and none means Empty. Anything else, such as a
    /// past ready time with an ItemId, is Collect.
    /// </summary>
    public SlotState GetSlotState()
    {
      if (WorkshopLevel < AvailableFromLevel)
      {
        return SlotState.Locked;
      }

      if (ReadyTime > ServerTimeUtils.currentServerTime)
      {
        return SlotState.InProgress;
      }

      if (string.IsNullOrEmpty(ItemId))
      {
        if (ComponentData == null)
        {
          return SlotState.Empty;
        }
        return SlotState.Retry;
      }

      return SlotState.Collect;
    }

    public enum SlotState
    {
      Empty,
      InProgress,
      Retry,
      Collect,
      Locked
    }
  }
}
