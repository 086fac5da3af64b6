// Stands in for Unity's EventTrigger: entries that call their callbacks for the pointer and drag events sent to the object.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
	public enum EventTriggerType
	{
		PointerDown = 2,
		PointerUp = 3,
		PointerClick = 4,
		Drag = 5,
		BeginDrag = 13,
		EndDrag = 14
	}

	/// <summary>
	/// Only these six events reach the entries here; Unity's EventTrigger also handles enter, exit,
	/// drop, scroll, select, deselect, submit, cancel and others.
	/// </summary>
	public class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		[Serializable]
		public class TriggerEvent : UnityEvent<BaseEventData>
		{
		}

		[Serializable]
		public class Entry
		{
			public EventTriggerType eventID = EventTriggerType.PointerClick;
			public TriggerEvent callback = new TriggerEvent();
		}

		[SerializeField]
		private List<Entry> _triggers = new List<Entry>();

		/// <summary>
		/// Read-only here; Unity's triggers can also be assigned a new list.
		/// </summary>
		public List<Entry> triggers
		{
			get { return _triggers; }
		}

		public virtual void OnPointerDown(PointerEventData eventData)
		{
			Execute(EventTriggerType.PointerDown, eventData);
		}

		public virtual void OnPointerUp(PointerEventData eventData)
		{
			Execute(EventTriggerType.PointerUp, eventData);
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			Execute(EventTriggerType.PointerClick, eventData);
		}

		public virtual void OnBeginDrag(PointerEventData eventData)
		{
			Execute(EventTriggerType.BeginDrag, eventData);
		}

		public virtual void OnDrag(PointerEventData eventData)
		{
			Execute(EventTriggerType.Drag, eventData);
		}

		public virtual void OnEndDrag(PointerEventData eventData)
		{
			Execute(EventTriggerType.EndDrag, eventData);
		}

		/// <summary>Invokes the callback of every entry for the event.</summary>
		private void Execute(EventTriggerType id, BaseEventData eventData)
		{
			foreach (var entry in _triggers.ToArray())
			{
				if (entry != null && entry.eventID == id && entry.callback != null)
					entry.callback.Invoke(eventData);
			}
		}
	}
}
