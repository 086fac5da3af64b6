/*
 * Stacks reward bubbles and slides their container up one step for each bubble. Push adds a bubble
 * at once. While the previous slide is still playing, Push starts a coroutine that waits for the
 * slide to end and queues that coroutine so OnDestroy can stop it. _currentCount counts bubbles
 * still shown. _totalCount counts bubbles added since the last Clear and sets how far the
 * container moves. When every shown bubble has reported hiding, Clear resets both counts and the
 * container position.
 */
using System.Collections;
using System.Collections.Generic;
using BattleMechs.Client.Message.Gacha.Reward;
using DG.Tweening;
using ModestTree;
using MVCS.Services;
using Solvovel.App.Logging;
using Solvovel.App.Utils;
using Solvovel.App.Utils.Extensions;
using UnityEngine;

namespace MVCS.View.Workshop.Widgets {
  public class WorkshopBubbleWidget : MonoBehaviour {
    private readonly WorkshopBubbleController _controller = new WorkshopBubbleController();

    [SerializeField] public WorkshopBubbleAnimationParams AnimationParams;
    private readonly Queue<Coroutine> _waitRoutineQueue = new Queue<Coroutine>();

    private RectTransform _rectTransform;
    private int _currentCount;
    private int _totalCount;
    private Tweener _tweener;

    void Awake() {
      _rectTransform = GetComponent<RectTransform>();
      _controller.SetRoot(transform);
      // Items are set up when created, so each one gets this widget's hide listener and animation
      // parameters before its first SetData.
      _controller.SetupItem(x => x.OnHided.MapListener(SignalHidedHandler));
      _controller.SetupItem(x => x.AnimationParams = AnimationParams);
    }

    void OnBecameVisible() {
      _controller.Clear();
    }

    void SignalHidedHandler() {
      // Each hidden bubble lowers the live count; when none are left, the whole stack and offset
      // reset together.
      _currentCount--;
      if (_currentCount <= 0) Clear();
    }

    public void Push(ContentItemInfo content) {
      if (_tweener.May(x => x.IsPlaying())) {
        var co = CoroutineUtils.TryStart(WaitForTweenEnds(content));
        _waitRoutineQueue.Enqueue(co);
      }
      else TweenContainer(content);
    }

    IEnumerator WaitForTweenEnds(ContentItemInfo content) {
      while (_tweener.May(x => x.IsPlaying()))
        yield return null;
      // The finished waiter removes the oldest queue entry, so the queue only holds waiters that
      // have not yet pushed.
      _waitRoutineQueue.Dequeue();
      TweenContainer(content);
    }

    void TweenContainer(ContentItemInfo content) {
      _controller.Add(content);
      _currentCount++;
      _totalCount++;
      // The offset grows with every bubble since the last Clear. With PositionDelta (0, 110), the
      // third bubble slides the container to (0, 330).
      var dif = AnimationParams.PositionDelta * _totalCount;
      _tweener = _rectTransform
        .DOAnchorPos(dif, AnimationParams.TransitionTime)
        .SetEase(AnimationParams.Easing);
    }

    public void Clear() {
      _totalCount = _currentCount = 0;
      // Resets the container to the origin together with the counts, so the next bubble again
      // moves it by one PositionDelta.
      _rectTransform.anchoredPosition = new Vector2(0, 0);
      _controller.Clear();
    }

    void OnDestroy() {
      // Pending waiters are stopped first, so none of them can call TweenContainer on a destroyed
      // widget.
      _waitRoutineQueue.ForEach(x => CoroutineUtils.TryStop(x));
      _tweener.May(x => x.Kill());
      _controller.Dispose();
    }
  }
}
