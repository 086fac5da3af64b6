// Stands in for Unity's PointerEventData: a pointer (touch or mouse button) event; the stand-in's input makes none, callers build them.
namespace UnityEngine.EventSystems
{
	public class PointerEventData : BaseEventData
	{
		public enum InputButton
		{
			Left = 0,
			Right = 1,
			Middle = 2
		}

		public PointerEventData(EventSystem eventSystem) : base(eventSystem)
		{
			pointerId = -1;
		}

		/// <summary>The touch's id, or -1 for the mouse's left button.</summary>
		public int pointerId { get; set; }

		/// <summary>Screen position of the pointer.</summary>
		public Vector2 position { get; set; }

		/// <summary>How far the pointer moved since the last event.</summary>
		public Vector2 delta { get; set; }

		public InputButton button { get; set; }

		/// <summary>World position of the hit, set by a raycaster.</summary>
		public Vector3 worldPosition { get; set; }

		/// <summary>World normal of the hit, set by a raycaster.</summary>
		public Vector3 worldNormal { get; set; }
	}
}
