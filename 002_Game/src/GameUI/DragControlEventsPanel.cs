using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GameUI
{
	/// <summary>
	/// A touch area that turns pointer events into drags (as fractions of the screen), swipes, taps
	/// and two-finger zoom.
	/// </summary>
	public class DragControlEventsPanel : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		/// <summary>
		/// A drag this long (as a fraction of the screen width) and this quick ends as a swipe.
		/// </summary>
		[SerializeField] private float _swipeMinDistance = 0.1f;
		[SerializeField] private float _swipeMaxTime = 0.3f;

		public Action<Vector2> onDrag;
		public Action<Vector2, PointerEventData> onDragWithData;
		public Action<Vector2> onSwipe;
		public Action<Vector2> onClick;
		public Action<Vector2> onPointerDown;
		public Action<Vector2> onPointerUp;
		public Action onStartDragging;
		public Action onFinishDragging;
		public Action<float> onZoom;

		private readonly Dictionary<int, Vector2> _pointers = new Dictionary<int, Vector2>();
		private bool _dragging;
		private bool _draggedSincePress;
		private Vector2 _dragStart;
		private float _dragStartTime;

		public void OnPointerDown(PointerEventData eventData)
		{
			_pointers[eventData.pointerId] = eventData.position;
			_draggedSincePress = false;
			if (onPointerDown != null)
			{
				onPointerDown(eventData.position);
			}
		}

		public void OnPointerUp(PointerEventData eventData)
		{
			_pointers.Remove(eventData.pointerId);
			if (onPointerUp != null)
			{
				onPointerUp(eventData.position);
			}
			// A release that ends a drag is not a tap.
			if (!_draggedSincePress && onClick != null)
			{
				onClick(eventData.position);
			}
		}

		public void OnBeginDrag(PointerEventData eventData)
		{
			if (_dragging)
			{
				return;
			}
			_dragging = true;
			_draggedSincePress = true;
			_dragStart = eventData.position;
			_dragStartTime = Time.unscaledTime;
			if (onStartDragging != null)
			{
				onStartDragging();
			}
		}

		public void OnDrag(PointerEventData eventData)
		{
			Vector2 last;
			if (!_pointers.TryGetValue(eventData.pointerId, out last))
			{
				last = eventData.position;
			}
			var distanceBefore = PinchDistance();
			_pointers[eventData.pointerId] = eventData.position;

			// Two fingers down zoom by the change of their distance instead of dragging.
			if (_pointers.Count >= 2)
			{
				if (onZoom != null)
				{
					onZoom((PinchDistance() - distanceBefore) / Screen.height);
				}
				return;
			}

			var offset = ToScreenFraction(eventData.position - last);
			if (onDrag != null)
			{
				onDrag(offset);
			}
			if (onDragWithData != null)
			{
				onDragWithData(offset, eventData);
			}
		}

		public void OnEndDrag(PointerEventData eventData)
		{
			if (!_dragging)
			{
				return;
			}
			var path = ToScreenFraction(eventData.position - _dragStart);
			var quick = Time.unscaledTime - _dragStartTime <= _swipeMaxTime;
			if (quick && Mathf.Abs(path.x) >= _swipeMinDistance && onSwipe != null)
			{
				onSwipe(path.normalized);
			}
			_dragging = false;
			if (onFinishDragging != null)
			{
				onFinishDragging();
			}
		}

		/// <summary>
		/// Forgets the pointers and any drag under way, without raising events.
		/// </summary>
		public void Reset()
		{
			_pointers.Clear();
			_dragging = false;
		}

		private void OnDisable()
		{
			Reset();
		}

		private float PinchDistance()
		{
			if (_pointers.Count < 2)
			{
				return 0f;
			}
			var e = _pointers.Values.GetEnumerator();
			e.MoveNext();
			var first = e.Current;
			e.MoveNext();
			return (first - e.Current).magnitude;
		}

		private static Vector2 ToScreenFraction(Vector2 pixels)
		{
			return new Vector2(pixels.x / Screen.width, pixels.y / Screen.height);
		}
	}
}
