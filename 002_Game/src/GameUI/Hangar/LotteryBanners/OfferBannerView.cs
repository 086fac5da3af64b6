/*
 * Shows offers in a horizontal scroll carousel that rotates by itself. SetOffers and OnEnable
 * restart a loop: StartWaiting pauses _rotationTime, StartSwapAnimation picks the next index, and
 * DoStartDrag scrolls there and starts the next wait. A user drag stops every routine, and on
 * release the view snaps to the item under the content offset and resumes the loop. Each frame
 * Update reads that same offset to show the visible offer's remaining time. Item clicks are
 * forwarded as OnContainerSelect.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Game.Offers;
using GameUI.Hangar.LotteryBanners;
using MVCS.Services;
using MVCS.View.Gacha.Lottery.Widgets;
using Solvovel.App.Components.Links.Common;
using Solvovel.App.Components.Widgets;
using Solvovel.App.MVCS.Mediation;
using Solvovel.App.Utils;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using strange.extensions.signal.impl;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Utils;

namespace GameUI.Hangar.LotteryBanners
{
    public class OfferBannerView : UnityView
    {
        [SerializeField]
        private float _rotationTime = 1;

        [SerializeField]
        private float _animationTime = 1;

        [SerializeField]
        private float _tweakAnimationTime = 0.3f;
        
        [SerializeField]
        private TextWidget _timer;

        [SerializeField]
        private ScrollRectWithEvents _scroll;
        
        [SerializeField]
        private OfferBanerDataGroup _dataGroup;
        
        [SerializeField]
        private FadeInOutAnimation _visibilityAnimation;
        
        [SerializeField]
        private CanvasGroup _alphaComponent;

        public readonly Signal<IOffer> OnContainerSelect = new Signal<IOffer>();

        private Coroutine _animationCoroutine;
        private Coroutine _waitCoroutine;
        /// <summary>
        /// Counter fed into PingPong; a drag release sets it to the snapped index so rotation
        /// carries on from where the user left it.
        /// </summary>
        private int _animationIndex;

        protected override void OnRegister()
        {
            // Automatic scrolling is halted as soon as the user grabs the list so the two motions
            // do not fight.
            _scroll.OnDragStart.MapListener(StopAnimationRoutines).DisposeWith(this);
            _scroll.OnDragEnd.MapListener(StopDragHandler).DisposeWith(this);
            
            _dataGroup.SetupItem(SetupItemRenderer);
            base.OnRegister();
        }

        protected override void OnRemove()
        {
            base.OnRemove();
            
            StopAnimationRoutines();
        }

        private void StopDragHandler()
        {
            // With zero or one offer there is nowhere to snap, and DoStartDrag would divide by
            // Count - 1, which is zero.
            if (_dataGroup.Data.Count <= 1)
            {
                return;
            }
            
            var currentIndex = CalcCurrentIndex();
            _animationIndex = currentIndex;
            _animationCoroutine = DoStartDrag(currentIndex, _tweakAnimationTime)
                .Reset(_animationCoroutine);
        }

        private void Update()
        {
            var currentIndex = CalcCurrentIndex();
            var bannerItem = _dataGroup.Items.GetSafe(currentIndex);
            // The TTL at current server time is divided by 1000 into seconds, for example 90500
            // becomes 90.5.
            var timeRemainSec = bannerItem.May(x => x.Data.GetTtl(ServerTimeUtils.currentServerTime)) / 1000f;
            bannerItem.May(x => x.UpdateExpiredState());
            
            string stringForTime = UIUtils.GetStringForSeconds(timeRemainSec);
            // The timer is hidden once the visible offer has no time left.
            _timer.SetVisible(timeRemainSec > 0);
            _timer.Value.TrySetText(stringForTime);
        }

        private void SetupItemRenderer(OfferBannerRenderer item)
        {
            item.OnClick.MapListener(OnContainerSelect.Dispatch).DisposeWith(this);
            item.DisposeWith(this);
        }

        private void StopAnimationRoutines()
        {
            _scroll.StopAnimation();
            _waitCoroutine.TryStop();
            _animationCoroutine.TryStop();
        }

        public void SetOffers(IList<IOffer> containers)
        {
            _dataGroup.SetData(containers);
            RestartRotationRoutinue();
        }

        private void OnEnable()
        {
            RestartRotationRoutinue();
        }

        private void RestartRotationRoutinue()
        {
            StopAnimationRoutines();
            
            // Rotation runs only while the view is active and holds at least two offers, the same
            // guard DoStartDrag needs for its division.
            if (isActiveAndEnabled && _dataGroup.Data.Count > 1)
            {
                _waitCoroutine = StartWaiting().TryStart();
            }
        }

        private IEnumerator StartWaiting()
        {
            yield return new WaitForSeconds(_rotationTime);
            // Stored in _animationCoroutine so a drag or StopAnimationRoutines can cancel the swap
            // midway.
            _animationCoroutine = StartSwapAnimation().Reset(_animationCoroutine);
        }

        private IEnumerator StartSwapAnimation()
        {
            _animationIndex++;
            // PingPong bounces instead of wrapping: with 3 offers the bound is 2, so the indices
            // go 1, 2, 1, 0, 1, 2 and so on.
            int nextIndex = (int)Mathf.PingPong(_animationIndex, _dataGroup.Data.Count - 1);
            yield return DoStartDrag(nextIndex, _animationTime);
        }

        private int CalcCurrentIndex()
        {
            // The content offset is divided by item width and truncated: width 400 at x = -900
            // gives 2.25, so index 2.
            float xDif = Math.Abs(_dataGroup.transform.localPosition.x);
            var itemW = _dataGroup.ItemWidth;
            var progress = xDif / itemW;
            var index = (int)progress;
            return Mathf.Clamp(index, 0, _dataGroup.Data.Count);
        }

        private IEnumerator DoStartDrag(int dragTo, float animationTime)
        {
            // Maps an item index to a normalized scroll position: with 3 offers each step is 0.5,
            // so index 2 moves to 1.0.
            float perItem = 1f / (_dataGroup.Data.Count - 1);
            _scroll.MoveTo(dragTo * perItem, animationTime);
            yield return new WaitForSeconds(animationTime);
            // Starting the next wait after the move closes the rotation loop.
            _waitCoroutine = StartWaiting().Reset(_waitCoroutine);
        }

        public override void SetVisible(bool isVisible)
        {
            gameObject.SetActive(isVisible);
            // Alpha is zeroed before the fade so a shown banner starts invisible and the animation
            // brings it in.
            _alphaComponent.alpha = 0;
            isVisible.May(() => _visibilityAnimation.AnimateVisibility(true));
        }

        public bool IsVisible => gameObject.activeSelf;
    }
}
