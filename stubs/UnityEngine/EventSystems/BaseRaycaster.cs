// Stands in for Unity's BaseRaycaster: an enabled raycaster is asked by EventSystem.RaycastAll for what a pointer hits.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public abstract class BaseRaycaster : UIBehaviour
	{
		/// <summary>The enabled raycasters, in the order they were enabled.</summary>
		internal static readonly List<BaseRaycaster> Enabled = new List<BaseRaycaster>();

		/// <summary>Adds what the pointer hits to the list.</summary>
		public abstract void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList);

		/// <summary>The camera the raycaster sees through.</summary>
		public abstract Camera eventCamera { get; }

		protected override void OnEnable()
		{
			base.OnEnable();
			Enabled.Add(this);
		}

		protected override void OnDisable()
		{
			Enabled.Remove(this);
			base.OnDisable();
		}
	}
}
