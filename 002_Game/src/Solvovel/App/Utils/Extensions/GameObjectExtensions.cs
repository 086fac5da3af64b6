using UnityEngine;

namespace Solvovel.App.Utils.Extensions
{
	public static class GameObjectExtensions
	{
		/// <summary>
		/// Activates or deactivates the object; a missing or destroyed object is left alone.
		/// </summary>
		public static void TrySetActive(this GameObject gameObject, bool active)
		{
			if (gameObject != null && gameObject.activeSelf != active)
				gameObject.SetActive(active);
		}

		/// <summary>
		/// Whether the object itself is set active (its parents aside); a missing object is not.
		/// </summary>
		public static bool IsActive(this GameObject gameObject)
		{
			return gameObject != null && gameObject.activeSelf;
		}

		/// <summary>
		/// Activates or deactivates the component's object; a missing or destroyed component is left alone.
		/// </summary>
		public static void TrySetActive(this Component component, bool active)
		{
			if (component != null)
				component.gameObject.TrySetActive(active);
		}
	}
}
