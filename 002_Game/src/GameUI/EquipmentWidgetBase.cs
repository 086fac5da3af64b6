using UnityEngine;

namespace GameUI
{
	/// <summary>
	/// An equipment panel with two lists of widgets: a brief one (icons) and a detailed one (icons
	/// with text). Prone (weakness) widgets are tinted apart from resist ones.
	/// </summary>
	public class EquipmentWidgetBase : MonoBehaviour
	{
		[SerializeField] private GameObject _briefContent;
		[SerializeField] private GameObject _detailedContent;
		[SerializeField] private Color _resistColor = Color.white;
		[SerializeField] private Color _proneColor = Color.red;

		protected GameObject BriefContent => _briefContent;

		protected GameObject DetailedContent => _detailedContent;

		/// <summary>
		/// Destroys every widget of both lists.
		/// </summary>
		protected void ClearItems()
		{
			Clear(_briefContent.transform);
			Clear(_detailedContent.transform);
		}

		protected void AddBriefItem(GameObject item, EquipmentTagQualifier qualifier)
		{
			Add(item, _briefContent.transform, qualifier);
		}

		protected void AddDetailedItem(GameObject item, EquipmentTagQualifier qualifier)
		{
			Add(item, _detailedContent.transform, qualifier);
		}

		/// <summary>
		/// Brief mode shows the brief list, detailed mode the detailed one.
		/// </summary>
		public void SwitchMode(EquipmentViewMode mode)
		{
			_briefContent.SetActive(mode == EquipmentViewMode.Brief);
			_detailedContent.SetActive(mode == EquipmentViewMode.Detailed);
		}

		/// <summary>
		/// Tints every widget again by the qualifier it was added with.
		/// </summary>
		public void UpdateShades()
		{
			_qualifiers.RemoveAll(x => x.Key == null);
			foreach (var pair in _qualifiers)
			{
				Tint(pair.Key, pair.Value);
			}
		}

		private readonly System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<GameObject, EquipmentTagQualifier>> _qualifiers =
			new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<GameObject, EquipmentTagQualifier>>();

		private void Add(GameObject item, Transform content, EquipmentTagQualifier qualifier)
		{
			item.transform.SetParent(content, false);
			_qualifiers.Add(new System.Collections.Generic.KeyValuePair<GameObject, EquipmentTagQualifier>(item, qualifier));
			Tint(item, qualifier);
		}

		private void Tint(GameObject item, EquipmentTagQualifier qualifier)
		{
			var element = item.GetComponent<EquipmentTagElement>();
			if (element != null && element.Icon != null)
			{
				element.Icon.color = qualifier == EquipmentTagQualifier.Prone ? _proneColor : _resistColor;
			}
		}

		private static void Clear(Transform content)
		{
			// Detached first, so a rebuild in the same frame doesn't count the dying children.
			for (int i = content.childCount - 1; i >= 0; i--)
			{
				var child = content.GetChild(i);
				child.SetParent(null, false);
				Destroy(child.gameObject);
			}
		}
	}
}
