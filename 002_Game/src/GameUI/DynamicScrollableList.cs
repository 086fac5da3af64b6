using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
	/// <summary>
	/// A scrolled list whose rows are made from one element prefab and drawn from the data a
	/// provider holds; the rows are made again whenever the provider's data is updated.
	/// </summary>
	public class DynamicScrollableList : MonoBehaviour
	{
		[SerializeField] private BaseListElement _elementPrefab;
		[SerializeField] private RectTransform _content;
		[SerializeField] private ScrollRect _scrollRect;

		private readonly List<BaseListElement> _elements = new List<BaseListElement>();
		private IDataProvider _provider;

		public BaseListElement ElementPrefab
		{
			get { return _elementPrefab; }
			set { _elementPrefab = value; }
		}

		private Transform Content => _content != null ? (Transform) _content : transform;

		/// <summary>
		/// Shows the provider's rows, from index 0 up to the first index it has no data for; each row
		/// is named after the prefab and its index (Row0, Row1, ...).
		/// </summary>
		public void AttachDataProvider(IDataProvider provider)
		{
			_provider = provider;
			_provider.RegisterDataUpdatedCallback(Refresh);
			Refresh();
		}

		/// <summary>
		/// Removes the rows and forgets the provider; resetPosition also scrolls back to the top.
		/// </summary>
		public void Clear(bool resetPosition = false)
		{
			_provider = null;
			RemoveRows();
			if (resetPosition)
			{
				ScrollElements(0);
			}
		}

		/// <summary>
		/// Scrolls so the row at this index is at the top (as far as the list can scroll).
		/// </summary>
		public void ScrollElements(int index)
		{
			if (_scrollRect == null)
			{
				return;
			}
			var last = _elements.Count - 1;
			_scrollRect.verticalNormalizedPosition = last > 0 ? 1f - Mathf.Clamp01((float) index / last) : 1f;
		}

		private void Refresh()
		{
			RemoveRows();
			if (_provider == null || _elementPrefab == null)
			{
				return;
			}
			for (var i = 0; _provider.IsDataPresent(i); i++)
			{
				var element = Instantiate(_elementPrefab, Content, false);
				element.name = _elementPrefab.name + i;
				element.gameObject.SetActive(true);
				element.Replicate(_provider.GetData(i));
				element.SetTransparency(i % 2 == 1);
				_elements.Add(element);
			}
		}

		private void RemoveRows()
		{
			foreach (var element in _elements)
			{
				if (element != null)
				{
					element.transform.SetParent(null, false);
					Destroy(element.gameObject);
				}
			}
			_elements.Clear();
		}
	}
}
