// Stands in for Unity's EventSystem: the current one, the selected object (with select/deselect events) and RaycastAll over the enabled raycasters.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public class EventSystem : UIBehaviour
	{
		private static readonly List<EventSystem> Systems = new List<EventSystem>();

		[NonSerialized]
		private GameObject _selected;

		/// <summary>The first enabled event system; null when there is none.</summary>
		public static EventSystem current
		{
			get { return Systems.Count > 0 ? Systems[0] : null; }
		}

		/// <summary>Selects the object: the previous one gets OnDeselect, the new one OnSelect.</summary>
		public void SetSelectedGameObject(GameObject selected)
		{
			if (_selected == selected)
				return;
			var previous = _selected;
			_selected = selected;
			var data = new BaseEventData(this);
			ExecuteEvents.Execute(previous, data, ExecuteEvents.deselectHandler);
			ExecuteEvents.Execute(selected, data, ExecuteEvents.selectHandler);
		}

		/// <summary>Fills the list with what every enabled raycaster reports, nearest first.</summary>
		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
		{
			raycastResults.Clear();
			foreach (var raycaster in BaseRaycaster.Enabled.ToArray())
			{
				if (raycaster != null && raycaster.IsActive())
					raycaster.Raycast(eventData, raycastResults);
			}
			raycastResults.Sort((a, b) => a.distance != b.distance ? a.distance.CompareTo(b.distance) : a.index.CompareTo(b.index));
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			Systems.Add(this);
		}

		protected override void OnDisable()
		{
			Systems.Remove(this);
			base.OnDisable();
		}
	}
}
