/*
 * Runs a list that snaps to whole elements on top of a Unity ScrollRect. Each element is created
 * from a Resources prefab and placed one elementOffset step further along a single axis, and the
 * content is clamped between borders derived from the element count. Drag input from the touch
 * panel moves the content directly, while Update and CheckLimits watch velocity and borders. When
 * movement ends or the pointer lifts, StopOnNearestElement takes the slot under the content
 * position and either jumps there or starts a coroutine that halves the remaining gap each tick.
 * An immediate jump sets the one-shot _stop flag, so the next drag callback zeroes velocity and
 * reports listMovementStopped instead of moving the list on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using System.Linq;
using Game.Serialization;
using ClientCommon;
using System;
using UnityEngine.EventSystems;

namespace GameUI
{
	public class BaseListController : MonoBehaviour
	{
		public enum Direction
		{
			Vertical,
			Horizontal,
		};
		
		/// <summary>
		/// stoppedOnElement gets the index the list lands on. slidingThroughElement gets the
		/// nearest index while dragging, and also on an immediate jump made while a press is held.
		/// </summary>
		public Action<int, BaseListElement> stoppedOnElement;
		public Action<int, BaseListElement> slidingThroughElement;
		public Action listMovementStopped;
		public Action listMovementStarted;
		/// <summary>
		/// Passed false when a press starts on a still list, and true once neither a press nor list
		/// movement is active.
		/// </summary>
		public Action<bool> lockUnlockButtons;
		/// <summary>
		/// Kept in slot order, so index i sits at slot i. AddElement with addAsFirst inserts at 0
		/// and shifts the existing positions to match.
		/// </summary>
		protected List<BaseListElement> _elements = new List<BaseListElement>();
		public float minimalSpeedForSnap = 10.0f;
		/// <summary>
		/// When true, OnScrollValueChanged and Update return at once and the scroll bar no longer
		/// jumps the list, which leaves motion to the ScrollRect itself.
		/// </summary>
		public bool useStdListBehaviour = false;
		public Direction scrollDirection = Direction.Vertical;
		/// <summary>
		/// Distance between slot origins in local units. It also sets the borders and the snap
		/// threshold of the animated scroll (offset / 20, which is 8.5 for 170).
		/// </summary>
		public float elementOffset = 170.0f;
		public bool differentStyleForOddElements;
		[SerializeField]
		private DragControlEventsPanel _touchInput;
		[SerializeField]
		protected BaseScrollBarController _scrollBarController;
		protected ScrollRect _scrollRect;
		protected RectTransform _contentTransform;
		/// <summary>
		/// Running count kept next to _elements.Count. Slot positions, borders and the scroll bar
		/// step count are all derived from it, and ClearList resets it.
		/// </summary>
		protected int _elementsCount;
		protected int _currentElement;
		/// <summary>
		/// One-shot flag. It is set by an immediate jump or a border hit and consumed by
		/// StopIfNeeded on the next drag callback.
		/// </summary>
		protected bool _stop = false;
		protected bool _isListMoving;
		/// <summary>
		/// Captured once in Init so that StopIfNeeded can restore the deceleration after a snap has
		/// set it to 0.
		/// </summary>
		protected float _basicDecelerationRate;
		/// <summary>
		/// Bounds for the content's local position, set by UpdateLimits. Only the pair for the
		/// active direction is ever assigned, so the other axis stays clamped to 0.
		/// </summary>
		protected float _topBorder;
		protected float _bottomBorder;
		protected float _leftBorder;
		protected float _rightBorder;
		protected bool _isScrollingToPosition;
		protected IEnumerator _scrollToPositionCoroutine;
		protected bool _isPointerDownOnScroll;
		/// <summary>
		/// When the content passes a border, true jumps straight to the nearest element and false
		/// animates there.
		/// </summary>
		public bool instantSnapToLimit = true;
		public int itemsCount { get { return _elements.Count; } }
		/// <summary>
		/// Path of the prefab held in _cachedPrefab. Consecutive adds from the same path
		/// instantiate the cached prefab without calling Resources.Load again.
		/// </summary>
		private string _lastAddedElement;
		private GameObject _cachedPrefab;
		protected virtual void Awake()
		{
			Init();
		}

		/// <summary>
		/// Resets the list to element 0 each time the object is enabled. Awake runs first, so Init
		/// has already set _contentTransform. OnDisable removes the same four handlers, so enabling
		/// again does not subscribe twice.
		/// </summary>
		private void OnEnable()
		{
			ScrollToElementImmediately(0);
		    if (_touchInput != null)
		    {
                _touchInput.onDrag += OnScrollValueChanged;
                _touchInput.onPointerDown += OnPointerDown;
                _touchInput.onPointerUp += OnPointerUp;
                _touchInput.onClick += OnClick;
            }
		}

		private void OnDisable()
		{
            if (_touchInput != null)
            {
                _touchInput.onDrag -= OnScrollValueChanged;
                _touchInput.onPointerDown -= OnPointerDown;
                _touchInput.onPointerUp -= OnPointerUp;
                _touchInput.onClick -= OnClick;
            } 
        }

        private void OnDestroy()
    	{
    		_cachedPrefab = null;
    		_lastAddedElement = null;  
    	}
		    
		/// <summary>
		/// The null check makes repeated calls from AddElement cheap. A ScrollRect must sit on the
		/// same GameObject.
		/// </summary>
		private void Init()
		{
			if (_scrollRect == null)
			{
				_scrollRect = GetComponent<ScrollRect>();
				_contentTransform = _scrollRect.content.transform as RectTransform;
				_basicDecelerationRate = _scrollRect.decelerationRate;
			}
		}

		public virtual BaseListElement AddElement<T>(string prefabPath, bool addAsFirst = false) where T : BaseListElement, new()
		{
			return AddElement(prefabPath, addAsFirst);
		}

		/// <summary>
		/// The result reaches onCreated through an as-cast, so the callback receives null if the
		/// component is not a T.
		/// </summary>
		public virtual BaseListElement AddElement<T>(string prefabPath, Action<T> onCreated, bool addAsFirst = false) where T : BaseListElement, new()
		{
			var result = AddElement(prefabPath, addAsFirst);
			if (onCreated != null)
				onCreated(result as T);
			return result;
		}

		public virtual BaseListElement AddElement(string prefabPath, Action<BaseListElement> onCreated, bool addAsFirst = false)
		{
			return this.AddElement<BaseListElement>(prefabPath, onCreated, addAsFirst);
		}
		
		/// <summary>
		/// Instantiates the prefab under the content and places it at the next slot. Example,
		/// vertical, offset 170, two elements at 0 and -170: a plain add goes to -340. With
		/// addAsFirst, the new element starts at -340; swapping from i=1 puts element 1 at -340,
		/// and swapping at i=0 puts element 0 at -170 and the new one at 0. Returns null when the
		/// prefab fails to load; UpdateLimits still runs in that case.
		/// </summary>
		public virtual BaseListElement AddElement(string prefabPath, bool addAsFirst = false)
		{
			Init();
			BaseListElement retVal = null;
			GameObject go = InstantinateElement(prefabPath);
			if (go != null)
			{
				RectTransform rt = go.GetComponent<RectTransform>();
				// worldPositionStays false keeps the prefab's local layout values relative to the
				// content.
				rt.SetParent(_contentTransform, false);
				if (addAsFirst)
				{
					rt.SetAsFirstSibling();
				}

				Vector3 pos = Vector3.zero;
				if (scrollDirection == Direction.Vertical)
				{
					// Position comes from the running count, the slot after the last one; an element
					// added as first is moved to the first slot below.
					pos = new Vector3(0, -_elementsCount * elementOffset, 0);
				}
				else if (scrollDirection == Direction.Horizontal)
				{
					pos = new Vector3(_elementsCount * elementOffset, 0, 0);
				}
				rt.localPosition = pos;

				retVal = go.GetComponent<BaseListElement>();
				if (addAsFirst)
				{
					// Each element already there moves on to the next slot, from the last one
					// down, and the new one ends in the first slot.
					for (int i = _elements.Count - 1; i >= 0; --i)
					{
						Vector3 freeSlot = rt.localPosition;
						rt.localPosition = _elements[i].transform.localPosition;
						_elements[i].transform.localPosition = freeSlot;
						if (differentStyleForOddElements)
						{
							// After the swap, element i sits in slot i+1, so its style follows the
							// parity of the new slot.
							_elements[i].SetTransparency((i + 1) % 2 == 0);
						}
					}
					_elements.Insert(0, retVal);
				}
				else
				{
					_elements.Add(retVal);
				}
				if (differentStyleForOddElements)
				{
					// Parity is taken before the count is incremented, so the first element (count
					// 0, or one added as first) gets true.
					retVal.SetTransparency(addAsFirst || _elementsCount % 2 == 0);
				}

				++_elementsCount;
				
				if (_scrollBarController != null)
				{
					// Keeps the scroll bar's step count equal to the new element count.
					_scrollBarController.ChangeCountElements(_elementsCount, this);
				}
			}
			UpdateLimits();
			return retVal;
		}

		public virtual void AddElement(string prefabPath, BaseListElementData elementData, bool addAsFirst = false)
		{
			var result = AddElement(prefabPath, addAsFirst).GetComponent<BaseListElement>();
			result.Replicate(elementData);
		}
		
		public BaseListElement GetElement(int idx)
		{
			if (idx < 0 || idx >= _elements.Count)
			{
				return null;
			}
			return _elements[idx];
		}

		/// <summary>
		/// Each element is cast with as, so elements that are not a T reach the predicate as null
		/// and the predicate must accept null. Returns the first match.
		/// </summary>
		public T FindElement<T>(Predicate<T> elementPredicate) where T : BaseListElement
		{
			if (_elements == null || elementPredicate == null)
				return null;
			foreach (var each in _elements)
			{
				if (elementPredicate(each as T))
					return each as T;
			}
			return null;
		}

		/// <summary>
		/// Does nothing when the list is already empty. It destroys the BaseListElement components
		/// found under the content rather than walking _elements, then resets the count, the
		/// current index, the scroll bar and the borders.
		/// </summary>
		public virtual void ClearList(bool scrollImmediately = true)
		{
			if (_contentTransform != null && _elementsCount > 0)
			{
				BaseListElement[] rmvLst = _contentTransform.GetComponentsInChildren<BaseListElement>();
				foreach (BaseListElement el in rmvLst)
				{
					Destroy(el.gameObject);
				}
				_elements.Clear();
				_elementsCount = 0;
				_currentElement = 0;
				if (_scrollBarController != null)
				{
					_scrollBarController.ChangeCountElements(0, this);
				}
				UpdateLimits();

				if (scrollImmediately)
					ScrollToElementImmediately(0);
			}
		}		
	
		private GameObject InstantinateElement(string resourcePath)
		{
			if (string.Equals(_lastAddedElement, resourcePath))
			{
				return GameObject.Instantiate(_cachedPrefab);
			}
		
			_cachedPrefab = (GameObject)Resources.Load(resourcePath);
			if (_cachedPrefab == null)
			{
				Debug.LogError("Can't load list element resource at path: " + resourcePath);
				return null;
			}
			GameObject go = GameObject.Instantiate(_cachedPrefab);
			_lastAddedElement = resourcePath;
			return go;
		}

		/// <summary>
		/// Toggles the direct children of this GameObject, not the list elements. _elements and the
		/// count are left unchanged.
		/// </summary>
		public void HideContent()
		{
			for (int i = 0; i < transform.childCount; ++i)
			{
				transform.GetChild(i).gameObject.SetActive(false);
			}
		}
		
		public void ShowContent()
		{
			for (int i = 0; i < transform.childCount; ++i)
			{
				transform.GetChild(i).gameObject.SetActive(true);
			}
		}
		
		/// <summary>
		/// Raycasts all UI at the tap position and takes the first hit that carries a
		/// BaseListElement. If that element belongs to this list, the list animates to it.
		/// </summary>
		public void OnClick(Vector2 pos)
		{
			var pointerEventData = new PointerEventData(EventSystem.current);
			pointerEventData.position = pos;
			var rayCastResults = new List<RaycastResult>();
			EventSystem.current.RaycastAll(pointerEventData, rayCastResults);
			var statsButtonHitIndex = rayCastResults.FindIndex(hit => hit.gameObject.GetComponent<BaseListElement>() != null);
			if (statsButtonHitIndex >= 0)
			{
			    var listElement = rayCastResults[statsButtonHitIndex].gameObject.GetComponent<BaseListElement>();
				var idx = _elements.FindIndex((BaseListElement el) => el == listElement);
				if (idx >= 0)
				{
					ScrollToElement(idx);
				}
			}
		}
		
		/// <summary>
		/// Buttons are locked only if the list is still. Any running animated scroll is cancelled
		/// so the drag takes over.
		/// </summary>
		public void OnPointerDown(Vector2 pos)
		{
			_isPointerDownOnScroll = true;
			if (!_isListMoving && lockUnlockButtons != null)
			{
				lockUnlockButtons(!_isPointerDownOnScroll);
			}
			StopScrollToPosition();
		}

		/// <summary>
		/// Clearing the press flag first lets tryToUnlockButtons and the snap treat the list as
		/// released.
		/// </summary>
		public void OnPointerUp(Vector2 pos)
		{
			_isPointerDownOnScroll = false;
			tryToUnlockButtons();
			StopOnNearestElement();
		}
		
        /// <summary>
        /// value is a drag delta as a fraction of the screen. For example, y 0.1 on a
        /// 1920-pixel-high screen moves the content 192 units before it is clamped to the borders.
        /// </summary>
        public virtual void OnScrollValueChanged(Vector2 value)
        {
			if (useStdListBehaviour)
			{
				return;
			}

			// when user stops dragging he may skip stop point
			// here we find nearest element
			// and stop list on it
			if (_scrollRect == null)
			{
				return;
			}
			
			Vector2 contentPosition = new Vector2(_scrollRect.content.localPosition.x, _scrollRect.content.localPosition.y);
			contentPosition += new Vector2(value.x * Screen.width, value.y * Screen.height);
			
			contentPosition.x = Mathf.Clamp(contentPosition.x, _leftBorder, _rightBorder);
			contentPosition.y = Mathf.Clamp(contentPosition.y, _topBorder, _bottomBorder);
			
			_scrollRect.content.localPosition = new Vector3(contentPosition.x, contentPosition.y, _scrollRect.content.localPosition.z);

            if (_scrollBarController != null)
            {
                _scrollBarController.OnScrollValueChanged(contentPosition);
            }

			// Elements receive the new absolute content position.
			OnPositionChangedChildrensUpdate(contentPosition);

			// While the animated scroll runs, the stop and selection logic below is skipped so the
			// coroutine keeps control.
			if(_isScrollingToPosition)
				return;

			if (StopIfNeeded())
			{
				if (listMovementStopped != null)
				{
					listMovementStopped();
				}
				return;
			}

			if (_currentElement >= 0 && _currentElement < _elements.Count)
			{
				_elements[_currentElement].UnSelect();
			}
			if (!_isListMoving)
			{
				_isListMoving = true;
				if (listMovementStarted != null)
				{
					listMovementStarted();
				}
			}

			if (_scrollRect.velocity.magnitude < minimalSpeedForSnap && !_isPointerDownOnScroll)
			{
			}
			
			CheckLimits();
			if(slidingThroughElement != null)
			{
				// The nearest index is clamped to the count, so for a non-empty list it is always
				// a valid index.
				var nearestElementIndex = GetNearestElementIndex();
				slidingThroughElement(nearestElementIndex, _elements[nearestElementIndex]);
			}
		}
        
		/// <summary>
		/// Consumes the _stop flag. Setting deceleration to 0 and velocity to zero kills inertia.
		/// On every other call the base deceleration is restored.
		/// </summary>
		private bool StopIfNeeded()
		{
			if (_stop)
			{
				_scrollRect.decelerationRate = 0;
				_stop = !_stop;
				_isListMoving = false;
				_scrollRect.velocity = Vector2.zero;
				CheckLimits();

				tryToUnlockButtons();

				return true;
			}
			_scrollRect.decelerationRate = _basicDecelerationRate;
			return false;
		}

		/// <summary>
		/// Sets _stop, so the next drag callback is treated as the end of movement. When elements
		/// exist, index must be in range, because it is used without a check.
		/// </summary>
		public void ScrollToElementImmediately(int index)
		{
			_contentTransform.localPosition = GetPositionForElement(index);
			_stop = true;
			_isListMoving = false;
			_scrollRect.decelerationRate = 0;
			_currentElement = index;
			if (_elements.Count > 0)
			{
				_elements[index].Select();
				if (slidingThroughElement != null && _isPointerDownOnScroll)
				{
					slidingThroughElement(index, _elements[index]);
				}
				else if (stoppedOnElement != null)
				{
					stoppedOnElement(index, _elements[index]);
				}
			}
			OnPositionChangedChildrensUpdate(Vector2.zero);

			tryToUnlockButtons();
		}
		
		private void tryToUnlockButtons()
		{
			if (!_isPointerDownOnScroll && !_isListMoving && lockUnlockButtons != null)
			{
				lockUnlockButtons(true);
			}
		}

		/// <summary>
		/// Vertical: y = index * offset + offset / 2. For example, index 2 with offset 170 gives
		/// 425, clamped to [85, count * 170 - 85]. Horizontal uses the negated value, because
		/// elements lie at positive x and the content moves left. The other axis keeps its current
		/// value.
		/// </summary>
		Vector3 GetPositionForElement(int index)
		{
			Vector3 pos = Vector3.zero;
			if (scrollDirection == Direction.Vertical)
			{
				float y = (index * elementOffset + elementOffset / 2);
				y = Mathf.Clamp(y, _topBorder, _bottomBorder);
				pos = new Vector3(_contentTransform.localPosition.x, y, _contentTransform.localPosition.z);
			}
			if (scrollDirection == Direction.Horizontal)
			{
				float x = -1f * (index * elementOffset + elementOffset / 2);
				x = Mathf.Clamp(x, _leftBorder, _rightBorder);
				pos = new Vector3(x, _contentTransform.localPosition.y, _contentTransform.localPosition.z);
			}
			return pos;
		}

		public void ScrollToElement(int index)
		{
			StopScrollToPosition();
			_scrollToPositionCoroutine = ScrollToPositionCoroutine(index);
			StartCoroutine(_scrollToPositionCoroutine);
		}

		public void StopScrollToPosition()
		{
			if(_scrollToPositionCoroutine != null)
				StopCoroutine(_scrollToPositionCoroutine);
			_isScrollingToPosition = false;
		}

		/// <summary>
		/// Every 0.03 s the content moves half the remaining gap. The distance is measured before
		/// each step, so the loop runs one step past the threshold. For a 170-unit gap with offset
		/// 170 that is six steps, after which ScrollToElementImmediately lands exactly on the slot.
		/// </summary>
		IEnumerator ScrollToPositionCoroutine(int index)
		{
			var targetPosition = GetPositionForElement(index);
			var distance = (_contentTransform.localPosition - targetPosition).magnitude;
			YieldInstruction period = new WaitForSeconds(0.03f); 
			_isScrollingToPosition = true;
			float listStopEpsilon = elementOffset / 20.0f;
			while(distance > listStopEpsilon)
			{
				distance = (_contentTransform.localPosition - targetPosition).magnitude;
				var step = (targetPosition - _contentTransform.localPosition) / 2;
				_contentTransform.localPosition += step;
				OnPositionChangedChildrensUpdate(step);
				yield return period;
			}

			_isScrollingToPosition = false;
			ScrollToElementImmediately(index);
		}

		void StopOnNearestElement()
		{
			StopOnNearestElement(false);
		}

		/// <summary>
		/// stoppedOnElement fires here only when the index differs from the current one. The index
		/// is clamped into [0, count - 1] before use.
		/// </summary>
		void StopOnNearestElement(bool immediately)
		{
			var index = GetNearestElementIndex();
			if(index < 0)
				index = 0;

			if(index >= _elementsCount)
				index = _elementsCount - 1;

			if(stoppedOnElement != null && _currentElement != index)
				stoppedOnElement(index, _elements[index]);

			if(immediately)
				ScrollToElementImmediately(index);
			else
				ScrollToElement(index);

			_currentElement = index;
			SelectElement(_currentElement);
			_isListMoving = false;

			tryToUnlockButtons();
		}
		
		/// <summary>
		/// Truncates the content position by elementOffset. For example, y 400 / 170 = 2.35 gives
		/// 2, which is the slot whose span [2 * 170, 3 * 170) contains 400. Returns 0 for an empty
		/// list.
		/// </summary>
		public int GetNearestElementIndex()
		{
			float x = _contentTransform.localPosition.x;
			float y = _contentTransform.localPosition.y;
			int retVal = 0;
			if (_elementsCount <= 0)
			{
				return 0;
			}
			if (scrollDirection == Direction.Vertical)
			{
				retVal = (int)(y / elementOffset);
			}
			if (scrollDirection == Direction.Horizontal)
			{
				retVal = (int)Math.Abs(x / elementOffset);
			}
			if (retVal < 0)
			{
				retVal = 0;
			}
			if (retVal >= _elementsCount)
			{
				retVal = _elementsCount - 1;
			}
			return retVal;
		}
		
		/// <summary>
		/// Example with 4 elements and offset 170: vertical gives top 85 and bottom 595; horizontal
		/// gives left -595 and right -85. These equal the GetPositionForElement results for the
		/// first and last index.
		/// </summary>
		private void UpdateLimits()
	    {
			if (scrollDirection == Direction.Vertical)
			{
				_topBorder = elementOffset * 0.5f;
				_bottomBorder = _elementsCount * elementOffset - elementOffset * 0.5f;
			}
			if (scrollDirection == Direction.Horizontal)
			{
				_leftBorder = -_elementsCount * elementOffset + elementOffset * 0.5f;
				_rightBorder = -elementOffset * 0.5f;
			}
		}
		
		/// <summary>
		/// A position exactly on a border counts as inside. Past a border the list snaps, and _stop
		/// makes the next drag callback finish the stop.
		/// </summary>
		private void CheckLimits()
		{
			if (_elementsCount <= 0)
			{
				return;
			}
			if (scrollDirection == Direction.Vertical)
			{
				if (_contentTransform.localPosition.y < _topBorder || _contentTransform.localPosition.y > _bottomBorder)
				{
					StopOnNearestElement(instantSnapToLimit);
					_stop = true;
				}
			}
			if (scrollDirection == Direction.Horizontal)
			{
				if (_contentTransform.localPosition.x < _leftBorder || _contentTransform.localPosition.x > _rightBorder)
				{
					StopOnNearestElement(instantSnapToLimit);
					_stop = true;
				}
			}
		}
		
		/// <summary>
		/// Checks borders while the ScrollRect still has velocity. Once velocity reaches zero with
		/// no press held, a list still marked as moving snaps to the nearest element with
		/// animation.
		/// </summary>
		protected virtual void Update()
		{
			if (useStdListBehaviour)
			{
				return;
			}
			if (_scrollRect == null)
			{
				return;
			}
			if (_scrollRect.velocity.magnitude > 0)
			{
				CheckLimits();
			}
			else
			{
				if (_isListMoving && !_isPointerDownOnScroll)
				{
					StopOnNearestElement();
				}
			}
		}
		
		private void SelectElement(int index)
		{
			if (_elements == null)
			{
				return;
			}
			if (_elements.Count <= 0)
			{
				return;
			}
			if (index < 0)
			{
				index = 0;
			}
			if (index >= _elements.Count)
			{
				index = _elements.Count - 1;
			}
			_elements[index].Select();
		}
		
		private void UnSelectElement(int index)
		{
			if (_elements == null)
			{
				return;
			}
			if (_elements.Count <= 0)
			{
				return;
			}
			if (index < 0)
			{
				index = 0;
			}
			if (index >= _elements.Count)
			{
				index = _elements.Count - 1;
			}
			_elements[index].UnSelect();
		}

		void OnPositionChangedChildrensUpdate(Vector2 value)
		{
			foreach (var element in _elements)
			{
				element.OnPositionChanged(value);
			}
		}
	}
}
