using UnityEngine;

namespace GameUI
{
	/// <summary>
	/// A list of info rows (icon and text) made from prefabs under its content.
	/// </summary>
	public class BaseInfoPanel : MonoBehaviour
	{
		[SerializeField] private BaseInfoPanelElement _elementPrefab;
		[SerializeField] private Transform _content;

		private Transform Content => _content != null ? _content : transform;

		/// <summary>
		/// Adds a row made from the panel's own element prefab.
		/// </summary>
		public BaseInfoPanelElement AddElement()
		{
			var element = Instantiate(_elementPrefab, Content, false);
			element.gameObject.SetActive(true);
			return element;
		}

		/// <summary>
		/// Adds a row made from the prefab at the Resources path; null when it has no row component.
		/// </summary>
		public BaseInfoPanelElement AddElement(string prefabPath)
		{
			var go = UIUtils.InstantinateElement(prefabPath, Content);
			return go != null ? go.GetComponent<BaseInfoPanelElement>() : null;
		}

		/// <summary>
		/// Adds a row with the icon at the Resources path and the text.
		/// </summary>
		public BaseInfoPanelElement Add(string iconPath, string text)
		{
			var element = AddElement();
			element.SetImage(iconPath);
			element.SetText(text);
			return element;
		}

		/// <summary>
		/// Destroys every row.
		/// </summary>
		public void Clear()
		{
			var content = Content;
			for (int i = content.childCount - 1; i >= 0; i--)
			{
				var child = content.GetChild(i);
				child.SetParent(null, false);
				Destroy(child.gameObject);
			}
		}
	}
}
