/*
 * Skips the production running in one slot, then shows the shards it yields as a reward. The
 * slot's shard id and amount are copied into the reward item before SkipContract is called. The
 * completion promise is resolved before the reward is dispatched, and a failed skip only rejects
 * it.
 */
using System;
using System.Collections.Generic;
using BattleMechs.Client.Message.Gacha.Reward;
using BattleMechs.Client.Message.Workshop;
using MVCS.Services;
using Solvovel.Logs;
using Solvovel.MVCS;
using Solvovel.App.MVCS.Commands;
using RSG;
using Scripts.Controller;
using Scripts.View.GenericGacha;
using Zenject;
using Solvovel.App.Utils.Extensions;

namespace MVCS.Controller.Workshop
{
  public class WorkshopSkipCommand : ICommand
  {
    [Inject] private ShowWorkshopReward _showReward;
    [Inject] private WorkshopService _workshopService;
    [Inject] private int _slotId;
    [Inject] private Promise _complete;

    public void Execute()
    {
      var slot = _workshopService.Model.Slots.Find(x => x.SlotId == _slotId);
      var content = new ContentItemInfo
      {
        Id = slot.ShardId,
        Value = slot.Amount,
        Type = "SHARD",
      };

      _workshopService.SkipContract(_slotId)
        .Then(() => _complete.Resolve())
        .Then(() => _showReward.Dispatch(new List<ContentItemInfo> {content}))
        .Catch((System.Exception e) => _complete.Reject(e));
    }
  }
}
