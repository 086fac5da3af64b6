/*
 * Keeps a pool of reward bubble items on top of a DataGroup. Add binds the next pooled item to new
 * content and moves it to the end of the sibling order. Clear empties the data and sends every
 * pooled item back to idle and hidden. Each item plays idle on SetData, waits AnimationParams.TTL,
 * then plays its hide animation. When that animation fires a "hided" event, the item dispatches
 * OnHided, which the owning widget uses to count bubbles down. AnimationParams must be set before
 * SetData, because the timer reads it.
 */
using System;
using BattleMechs.Client.Message.Gacha.Reward;
using GameUI.UI_3._0.CommonLinks;
using MVCS.View.Gacha.Lottery.Widgets;
using MVCS.Services;
using Solvovel.App.Components.Links.DataGroup;
using Solvovel.App.Utils;
using Solvovel.App.Utils.Extensions;
using strange.extensions.signal.impl;
using UnityEngine;

namespace MVCS.View.Workshop.Widgets {
  public class WorkshopBubbleController : DataGroup<ContentItemInfo, WorkshopBubbleController.WorkshopBubbleItem> {
    public class WorkshopBubbleItem : ContentItemInfoRenderer, IDisposable {
      public WorkshopBubbleAnimationParams AnimationParams;
      public readonly Signal OnHided = new Signal();
      private Coroutine _flowRoutine;
      /// <summary>
      /// State hashes are computed once and shared by all items, so Play needs no string lookup
      /// each time.
      /// </summary>
      private static readonly int Idle = Animator.StringToHash("idle");
      private static readonly int Hide = Animator.StringToHash("hide");

      private AnimationEventReceiver OnHideAnimationComplete {
        get { return GetComponent<AnimationEventReceiver>(string.Empty); }
      }

      private Animator Anim {
        get { return GetComponent<Animator>(string.Empty); }
      }

      protected override void OnInitialize() {
        base.OnInitialize();
        // Bubble values show with a leading "+ " and round up, so a reward of 1.2 is shown rounded
        // up rather than down.
        ValueFormat = value => "+ " + UIUtils.GetStringForBigValues(value, UIUtils.RoundRule.Ceiling);
        // Only the "hided" event name dispatches OnHided; any other animation event from the
        // receiver is ignored.
        OnHideAnimationComplete.OnEventFired.MapListener(x => (x == "hided").May(OnHided.Dispatch));
      }

      public override void SetData(ContentItemInfo data) {
        Anim.Play(Idle);
        base.SetData(data);
        // A reused item stops its previous timer first, so its lifetime starts from zero and an
        // old timer cannot hide the new content early.
        CoroutineUtils.TryStop(_flowRoutine);
        _flowRoutine = CoroutineUtils.TryStart(TimerUtils.WaitFor(AnimationParams.TTL, TTLHandler));
      }

      private void TTLHandler() {
        Anim.Play(Hide);
      }

      public void Dispose() {
        CoroutineUtils.TryStop(_flowRoutine);
      }

      public void Reset() {
        Anim.Play(Idle);
        SetVisible(false);
      }
    }

    public void Add(ContentItemInfo content) {
      // The index is taken before the content is appended, so the item index and the content's
      // position in _data match.
      var item = RequireItem(_data.Count);
      _data.Add(content);
      item.SetData(content);
      item.SetVisible(true);
      // The newest bubble goes last among its siblings, so it is drawn over the older ones.
      item.Root.SetAsLastSibling();
    }

    public void Clear() {
      _data.Clear();
      // Only resets visuals; running TTL timers are stopped by Dispose, not here.
      Items.ForEach(x => x.Reset());
    }
  }
}
