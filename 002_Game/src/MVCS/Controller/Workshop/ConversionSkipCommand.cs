using System.Collections.Generic;
using BattleMechs.Client.Message.Gacha.Reward;
using MVCS.Services;
using Solvovel.App.MVCS.Commands;
using RSG;
using Zenject;

namespace MVCS.Controller.Workshop
{
  /// <summary>
  /// Skips a conversion slot's timer, then shows the slot's target shards as a reward.
  /// </summary>
  public class ConversionSkipCommand : ICommand
  {
    [Inject] private ShowWorkshopReward _showReward;
    [Inject] private WorkshopService _workshopService;
    [Inject] private int _slotId;
    [Inject] private Promise _complete;

    public void Execute()
    {
      var slot = _workshopService.Model.ConversionSlots.Find(x => x.SlotId == _slotId);
      // Read before the skip, which empties the slot.
      var content = new ContentItemInfo
      {
        Id = slot.ShardId,
        Value = slot.Amount,
        Type = "SHARD",
      };

      _workshopService.SkipConversion(_slotId)
        .Then(() => _complete.Resolve())
        .Then(() => _showReward.Dispatch(new List<ContentItemInfo> {content}))
        .Catch((System.Exception e) => _complete.Reject(e));
    }
  }
}
