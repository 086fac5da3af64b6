// Stands in for Unity's UI ScrollRect: keeps its normalized position in 0..1 (firing onValueChanged on change) and its velocity; no content is moved.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class ScrollRect : UIBehaviour, IBeginDragHandler, IEndDragHandler
	{
		[Serializable]
		public class ScrollRectEvent : UnityEvent<Vector2>
		{
		}

		[SerializeField]
		private RectTransform _content;
		[SerializeField]
		private RectTransform _viewport;
		[SerializeField]
		private Scrollbar _verticalScrollbar;
		[SerializeField]
		private float _decelerationRate = 0.135f;
		[SerializeField]
		private Vector2 _normalizedPosition = new Vector2(0f, 1f);
		[SerializeField]
		private ScrollRectEvent _onValueChanged = new ScrollRectEvent();
		[NonSerialized]
		private Vector2 _velocity;

		public RectTransform content
		{
			get { return _content; }
			set { _content = value; }
		}

		public RectTransform viewport
		{
			get { return _viewport; }
			set { _viewport = value; }
		}

		public Scrollbar verticalScrollbar
		{
			get { return _verticalScrollbar; }
			set { _verticalScrollbar = value; }
		}

		public float decelerationRate
		{
			get { return _decelerationRate; }
			set { _decelerationRate = value; }
		}

		public ScrollRectEvent onValueChanged
		{
			get { return _onValueChanged; }
			set { _onValueChanged = value; }
		}

		/// <summary>The content's speed in units per second.</summary>
		public Vector2 velocity
		{
			get { return _velocity; }
			set { _velocity = value; }
		}

		/// <summary>Scroll position, each axis clamped to 0..1 (x: 0 left, y: 0 bottom); a change fires onValueChanged.</summary>
		public Vector2 normalizedPosition
		{
			get { return _normalizedPosition; }
			set
			{
				var clamped = new Vector2(Mathf.Clamp01(value.x), Mathf.Clamp01(value.y));
				if (clamped.x == _normalizedPosition.x && clamped.y == _normalizedPosition.y)
					return;
				_normalizedPosition = clamped;
				_onValueChanged.Invoke(clamped);
			}
		}

		public float horizontalNormalizedPosition
		{
			get { return _normalizedPosition.x; }
			set { normalizedPosition = new Vector2(value, _normalizedPosition.y); }
		}

		public float verticalNormalizedPosition
		{
			get { return _normalizedPosition.y; }
			set { normalizedPosition = new Vector2(_normalizedPosition.x, value); }
		}

		public void StopMovement()
		{
			_velocity = Vector2.zero;
		}

		/// <summary>A left drag on an active scroll rect catches the content: its movement stops.</summary>
		public virtual void OnBeginDrag(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left || !IsActive())
				return;
			StopMovement();
		}

		/// <summary>Ends the drag; the content wasn't moved (no layout), so no inertia follows.</summary>
		public virtual void OnEndDrag(PointerEventData eventData)
		{
		}
	}
}
