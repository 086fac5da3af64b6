using UnityEngine;

namespace WWR.UI.Components
{
	/// <summary>
	/// Gives a scroll view the adapter that makes its list items as the data needs them.
	/// </summary>
	public static class DynamicScrollFactory
	{
		/// <summary>
		/// The adapter already on the object, or a new one added there.
		/// </summary>
		public static IDynamicScrollAdapter CreateScrollProvider(GameObject scrollView)
		{
			var adapter = scrollView.GetComponent<Frame8DynamicScrollAdapter>();
			return adapter != null ? adapter : scrollView.AddComponent<Frame8DynamicScrollAdapter>();
		}
	}
}
