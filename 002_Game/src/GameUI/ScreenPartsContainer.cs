using UnityEngine;

namespace GameUI
{
	/// <summary>
	/// Keeps the screen parts that several screens share (the play button, the top panel ...).
	/// </summary>
	public class ScreenPartsContainer : MonoBehaviour
	{
		private const string PartsPath = "UI/ScreenParts/";

		/// <summary>
		/// The shared part of the type under the container; the first time, it is loaded from
		/// "UI/ScreenParts/&lt;type name&gt;" and kept, inactive. Null when there is no such prefab.
		/// </summary>
		public T Get<T>() where T : BaseUIScreenPart
		{
			var part = GetComponentInChildren<T>(true);
			if (part != null)
				return part;
			var prefab = Resources.Load<GameObject>(PartsPath + typeof(T).Name);
			if (prefab == null)
				return null;
			var go = Instantiate(prefab, transform, false);
			go.SetActive(false);
			return go.GetComponent<T>();
		}
	}
}
