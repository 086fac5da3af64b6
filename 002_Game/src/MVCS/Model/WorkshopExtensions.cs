/*
 * Helpers over slot and component data: they detect running slots, refresh a slot's skip cost from
 * the time left, and pick a component's default parts pack.
 */
using System.Collections.Generic;
using System.Linq;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Workshop;
using MVCS.Services.Utils;
using Solvovel.App.MVCS.Model.Wallet;
using Solvovel.Runtime.Promise;
using UnityEngine;
using Solvovel.App.Utils.Extensions;
using Scripts.Utils;

namespace MVCS.Model
{
  public static class WorkshopExtensions
  {
    /// <summary>
    /// True as soon as one slot has a ready time set; an empty list gives false.
    /// </summary>
    public static bool HaveProgressInSlots<T>(this List<T> slots)
      where T : WorkshopSlotStatusMessage
    {
      for (int i = 0, count = slots.Count; i < count; i++)
      {
        if (HasProgressInSlot(slots[i]))
        {
          return true;
        }
      }

      return false;
    }

    public static bool HasProgressInSlot(this WorkshopSlotStatusMessage slot)
    {
      return slot.ReadyTime > 0;
    }

    /// <summary>
    /// Divides the time left by 1000 to get seconds (90000 gives 90), prices that, and writes the
    /// price into the slot's first skip price, so the slot itself changes.
    /// </summary>
    public static CurrencyCount UpdateAndGetSkipPrice(this WorkshopSlotData slot)
    {
      long secondsLeft = (slot.ReadyTime - ServerTimeUtils.currentServerTime) / 1000;
      int price = UIUtils.GetWorkshopUpgradeCost(secondsLeft);
      slot.SkipPrices[0].value = price;
      return (CurrencyCount) slot.SkipPrices[0];
    }

    /// <summary>
    /// Without a default id the first pack is used; a default id that matches no pack makes First
    /// throw.
    /// </summary>
    public static WorkshopComponentItemsMessage DefaultPack(this WorkshopComponentData componentData)
    {
      return componentData.DefaultPackId.IsNullOrEmpty() ? componentData.Components[0] : componentData.Components.First(x => x.ItemId == componentData.DefaultPackId);
    }
  }
}
