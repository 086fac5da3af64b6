using UnityEngine;

namespace WWR.UI.Components
{
	/// <summary>
	/// A dynamic list's scroll settings: its axis, the size of an item along it (unless an item
	/// reports its own) and the space between items.
	/// </summary>
	public class DynamicScrollParams : MonoBehaviour
	{
		public bool vertical;
		public float contentSpacing;
		public float DefaultItemSize = 100f;
	}
}
