// Stands in for Unity's UI Scrollbar: value in 0..1 (on steps when numberOfSteps > 1) fires onValueChanged; a drag moves it by the pointer's travel along the bar.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Scrollbar : Selectable, IBeginDragHandler, IDragHandler
	{
		public enum Direction
		{
			LeftToRight,
			RightToLeft,
			BottomToTop,
			TopToBottom
		}

		[Serializable]
		public class ScrollEvent : UnityEvent<float>
		{
		}

		[SerializeField]
		private Direction _direction;
		[SerializeField]
		private float _value;
		[SerializeField]
		private int _numberOfSteps;
		[SerializeField]
		private ScrollEvent _onValueChanged = new ScrollEvent();
		[NonSerialized]
		private bool _dragging;
		[NonSerialized]
		private Vector2 _dragStart;
		[NonSerialized]
		private float _dragStartValue;

		public Direction direction
		{
			get { return _direction; }
			set { _direction = value; }
		}

		public ScrollEvent onValueChanged
		{
			get { return _onValueChanged; }
			set { _onValueChanged = value; }
		}

		public float value
		{
			get { return _value; }
			set { Set(value); }
		}

		/// <summary>Positions the value can take (0 or 1: any); setting it moves the value onto a step.</summary>
		public int numberOfSteps
		{
			get { return _numberOfSteps; }
			set
			{
				_numberOfSteps = value;
				Set(_value);
			}
		}

		public override void OnPointerUp(PointerEventData eventData)
		{
			base.OnPointerUp(eventData);
			_dragging = false;
		}

		/// <summary>A left drag on an active, interactable bar starts from the current value.</summary>
		public virtual void OnBeginDrag(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || !IsInteractable())
				return;
			_dragging = true;
			_dragStart = eventData.position;
			_dragStartValue = _value;
		}

		/// <summary>Moves the value by the pointer's travel since the drag began over the bar's length (canvas scale taken as 1).</summary>
		public virtual void OnDrag(PointerEventData eventData)
		{
			if (!_dragging || eventData.button != PointerEventData.InputButton.Left)
				return;
			var rect = ((RectTransform)transform).rect;
			bool horizontal = _direction == Direction.LeftToRight || _direction == Direction.RightToLeft;
			float length = horizontal ? rect.width : rect.height;
			if (length <= 0f)
				return;
			float travel = horizontal ? eventData.position.x - _dragStart.x : eventData.position.y - _dragStart.y;
			if (_direction == Direction.RightToLeft || _direction == Direction.TopToBottom)
				travel = -travel;
			Set(_dragStartValue + travel / length);
		}

		private void Set(float input)
		{
			float stepped = Mathf.Clamp01(input);
			if (_numberOfSteps > 1)
				stepped = Mathf.Round(stepped * (_numberOfSteps - 1)) / (_numberOfSteps - 1);
			if (stepped == _value)
				return;
			_value = stepped;
			_onValueChanged.Invoke(stepped);
		}
	}
}
