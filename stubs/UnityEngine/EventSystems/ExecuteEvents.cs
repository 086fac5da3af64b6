// Stands in for Unity's ExecuteEvents: sends an event to the handlers on a game object; a handler's exception is logged.
using System;

namespace UnityEngine.EventSystems
{
	public static class ExecuteEvents
	{
		public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

		private static readonly EventFunction<IPointerClickHandler> PointerClick = (handler, data) => handler.OnPointerClick((PointerEventData)data);
		private static readonly EventFunction<ISelectHandler> Select = (handler, data) => handler.OnSelect(data);
		private static readonly EventFunction<IDeselectHandler> Deselect = (handler, data) => handler.OnDeselect(data);

		public static EventFunction<IPointerClickHandler> pointerClickHandler
		{
			get { return PointerClick; }
		}

		public static EventFunction<ISelectHandler> selectHandler
		{
			get { return Select; }
		}

		public static EventFunction<IDeselectHandler> deselectHandler
		{
			get { return Deselect; }
		}

		/// <summary>Calls the function on each component of the target that handles T (behaviours only while active and enabled); true if there was one.</summary>
		public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
		{
			if (target == null)
				return false;
			bool handled = false;
			foreach (var component in target.GetComponents(typeof(T)))
			{
				var behaviour = component as Behaviour;
				if (behaviour != null && !behaviour.isActiveAndEnabled)
					continue;
				handled = true;
				try
				{
					functor((T)(object)component, eventData);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
			return handled;
		}
	}
}
