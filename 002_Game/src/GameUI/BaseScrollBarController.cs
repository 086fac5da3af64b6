/*
 * Acts as a Scrollbar that mirrors a BaseListController and drives it in whole-element steps. The
 * list calls ChangeCountElements whenever its count changes, which stores the list and sets
 * numberOfSteps. OnScrollValueChanged maps the list's nearest index to value, and dragging or
 * releasing the bar jumps the list to the index under value.
 */
using UnityEngine.UI;
using UnityEngine;
using System;
using UnityEngine.EventSystems;

namespace GameUI
{
    public class BaseScrollBarController : Scrollbar
    {
        public Action<PointerEventData> PointerUp;
        private BaseListController _scrollListController;

        private int _count = -1;

        /// <summary>
        /// With count 0 or 1 the bar is hidden, and _count -1 blocks value updates. For 5 elements
        /// _count is 4, so index 3 maps to value 0.75.
        /// </summary>
        public void ChangeCountElements(int count, BaseListController scroll)
        {
            _scrollListController = scroll;
            if (count <= 1)
            {
                _count = -1;
                gameObject.SetActive(false);
                return;
            }
            
            _count = count - 1;
            gameObject.SetActive(true);
            numberOfSteps = count;
            value = 0f;
        }

        public void OnScrollValueChanged(Vector2 vector)
        {
            if (_count >= 1 && _scrollListController != null)
            {
                var index = _scrollListController.GetNearestElementIndex();
                value = (float)index / _count;
            }
        }

        public override void OnPointerUp(PointerEventData eventData)
        {
            base.OnPointerUp(eventData);
            if (PointerUp != null)
            {
                PointerUp(eventData);
            }
            
            if (_scrollListController != null)
            {
				if (_scrollListController.useStdListBehaviour)
				{
					return;
				}
				// value * _count is truncated; with 5 elements, value 0.75 gives index 3.
				_scrollListController.ScrollToElementImmediately((int)(value * _count));
            }
        }
        
        public override void OnDrag(PointerEventData eventData)
        {
            base.OnDrag(eventData);
            if (_scrollListController != null)
            {
				if (_scrollListController.useStdListBehaviour)
				{
					return;
				}
				_scrollListController.ScrollToElementImmediately((int)(value * _count));
            }
        }

        public void setNumberOfSteps(int newNumberOfSteps)
        {
            numberOfSteps = newNumberOfSteps;
        }
    }
}
