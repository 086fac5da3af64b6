using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.UI
{
	/// <summary>
	/// A screen area whose drags steer something (the camera): each drag's pointer movement goes to
	/// the draggable found on its target.
	/// </summary>
	public class TouchPad : MonoBehaviour
	{
		[SerializeField]
		private GameObject _target;

		public void OnDrag(BaseEventData data)
		{
			var pointer = data as PointerEventData;
			var draggable = _target != null ? _target.GetComponent(typeof(IDraggable)) as IDraggable : null;
			if (pointer != null && draggable != null)
			{
				draggable.OnDrag(pointer.delta);
			}
		}
	}
}
