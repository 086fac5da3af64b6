using System.Collections.Generic;
using BattleMechs.Client.Message.Gacha.Reward;
using MVCS.Services;
using Solvovel.App.MVCS.Commands;
using Zenject;

namespace MVCS.Controller.Workshop
{
  /// <summary>
  /// Collects the finished slots, then shows each slot's shards as a reward bubble.
  /// </summary>
  public class WorkshopCollectCommand : ICommand
  {
    [Inject] private ShowBubbledWorkshopReward _showBubbledReward;
    [Inject] private WorkshopService _workshopService;
    [Inject] private List<int> _slotIds;

    public void Execute()
    {
      // The sender clears its list after the dispatch, so the ids and the slots' contents are
      // copied now.
      var slotIds = _slotIds.ToArray();
      var rewards = new List<ContentItemInfo>();
      foreach (var slotId in slotIds)
      {
        var slot = _workshopService.Model.Slots.Find(x => x.SlotId == slotId);
        rewards.Add(new ContentItemInfo { Id = slot.ShardId, Value = slot.Amount, Type = "SHARD" });
      }

      _workshopService.CollectContract(slotIds)
        .Then(() => rewards.ForEach(_showBubbledReward.Dispatch));
    }
  }
}
