/*
 * Buffers reward bubbles while the workshop view is suspended. OnPreSuspend clears the widget and
 * starts collecting rewards in a list. Unsuspend clears again, replays the rewards through Push in
 * arrival order, then empties the list.
 */
using System.Collections.Generic;
using BattleMechs.Client.Message.Gacha.Reward;

namespace MVCS.View.Workshop.Widgets.WorkshopContracts {
  public class WorkshopBubbleWidgetController {
    private readonly WorkshopBubbleWidget _bubbles;
    private readonly List<ContentItemInfo> _suspendedBubbles = new List<ContentItemInfo>();
    private bool _locked;

    public WorkshopBubbleWidgetController(WorkshopBubbleWidget widget) {
      _bubbles = widget;
    }

    public void OnPreSuspend() {
      _locked = true;
      _bubbles.Clear();
    }

    public void Unsuspend() {
      _locked = false;
      _bubbles.Clear();
      _suspendedBubbles.ForEach(_bubbles.Push);
      _suspendedBubbles.Clear();
    }

    public void ShowBubbledReward(ContentItemInfo reward) {
      if (_locked)
        _suspendedBubbles.Add(reward);
      else
        _bubbles.Push(reward);
    }
  }
}
