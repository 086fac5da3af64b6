// Stands in for Unity's RaycastResult: one object hit by a raycaster.
namespace UnityEngine.EventSystems
{
	public struct RaycastResult
	{
		/// <summary>The raycaster that found the hit.</summary>
		public BaseRaycaster module;
		public float distance;
		/// <summary>Order of the hit among its raycaster's results.</summary>
		public float index;

		public GameObject gameObject { get; set; }
	}
}
