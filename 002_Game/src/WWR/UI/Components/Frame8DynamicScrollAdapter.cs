using System;
using System.Collections;
using System.Collections.Generic;
using Solvovel.App.Components.Links.DataGroup;
using UnityEngine;
using UnityEngine.UI;

namespace WWR.UI.Components
{
	/// <summary>
	/// Keeps one item view per data element of a dynamic data group under its ScrollRect's content:
	/// views are made (and shown), refilled and cleared as the data set changes, laid out in a row (or column),
	/// and the list is scrolled to centre an item, at once or smoothly.
	/// </summary>
	[RequireComponent(typeof(ScrollRect))]
	public class Frame8DynamicScrollAdapter : MonoBehaviour, IDynamicScrollAdapter
	{
		private readonly List<GameObject> _views = new List<GameObject>();
		private readonly Dictionary<int, float> _itemSizes = new Dictionary<int, float>();
		private ScrollRect _scrollRect;
		private DynamicScrollParams _parameters;
		private IDynamicDataGroup _group;
		private Coroutine _animation;

		public event Action<int> OnSmoothScrollComplete;

		public event Action<List<GameObject>> OnClearItemViews;

		public DynamicScrollParams Parameters => _parameters;

		private bool Vertical => _parameters != null && _parameters.vertical;

		private float Spacing => _parameters != null ? _parameters.contentSpacing : 0f;

		/// <summary>
		/// Without parameters the list runs horizontally with 100-unit items and no spacing.
		/// </summary>
		public void Setup(DynamicScrollParams parameters, IDynamicDataGroup adapter)
		{
			_scrollRect = GetComponent<ScrollRect>();
			_parameters = parameters;
			if (_group != null)
			{
				_group.DataSetChanged -= OnDataSetChanged;
			}
			_group = adapter;
			_group.DataSetChanged += OnDataSetChanged;
		}

		private void OnDestroy()
		{
			if (_group != null)
			{
				_group.DataSetChanged -= OnDataSetChanged;
			}
		}

		/// <summary>
		/// Existing views are refilled, missing ones made; the ones past the new count are handed to
		/// OnClearItemViews and destroyed.
		/// </summary>
		private void OnDataSetChanged(int count)
		{
			for (int i = 0; i < _views.Count && i < count; i++)
			{
				_group.UpdateItem(_views[i], i);
			}
			for (int i = _views.Count; i < count; i++)
			{
				// A view is made from the group's hidden template and shown once it holds its data.
				var view = _group.CreateItem(i);
				view.SetActive(true);
				_views.Add(view);
			}
			if (_views.Count > count)
			{
				var cleared = _views.GetRange(count, _views.Count - count);
				_views.RemoveRange(count, cleared.Count);
				if (OnClearItemViews != null)
				{
					OnClearItemViews(cleared);
				}
				foreach (var view in cleared)
				{
					Destroy(view);
				}
			}
			UpdateViewSize();
		}

		/// <summary>
		/// Lays the views out one after another and sizes the content to hold them.
		/// </summary>
		public void UpdateViewSize()
		{
			var offset = 0f;
			for (int i = 0; i < _views.Count; i++)
			{
				var rect = _views[i].transform as RectTransform;
				if (rect != null)
				{
					rect.anchoredPosition = Vertical ? new Vector2(0f, -offset) : new Vector2(offset, 0f);
				}
				offset += ItemSize(i) + Spacing;
			}
			var length = Mathf.Max(0f, offset - Spacing);
			var content = _scrollRect.content;
			if (content != null)
			{
				var size = content.sizeDelta;
				content.sizeDelta = Vertical ? new Vector2(size.x, length) : new Vector2(length, size.y);
			}
		}

		public void OnItemSizeChanged(List<RSG.Tuple<int, float>> items)
		{
			foreach (var item in items)
			{
				_itemSizes[item.Item1] = item.Item2;
			}
			UpdateViewSize();
		}

		public void CenterOn(int index)
		{
			CenterOn(index, 0.5f, 0.5f);
		}

		public void CenterOn(int index, float viewportPivot, float itemPivot)
		{
			CancelAnimationsIfAny();
			SetNormalizedPosition(PositionOf(index, viewportPivot, itemPivot));
		}

		public void ScrollTo(int itemIndex, float normalizedOffsetFromViewportStart, float normalizedPositionOfItemPivotToUse)
		{
			CenterOn(itemIndex, normalizedOffsetFromViewportStart, normalizedPositionOfItemPivotToUse);
		}

		public void SmoothCenterOn(int itemIndex, float duration, float container01 = 0.5f, float item01 = 0.5f)
		{
			SmoothScrollTo(itemIndex, duration, container01, item01, null);
		}

		/// <summary>
		/// Scrolls over duration seconds; onProgress gets the progress (0..1) each frame and stops
		/// the scroll by returning false. OnSmoothScrollComplete comes when it gets to the end.
		/// </summary>
		public void SmoothScrollTo(int itemIndex, float duration, float container01, float item01, Func<float, bool> onProgress)
		{
			CancelAnimationsIfAny();
			_animation = StartCoroutine(Animate(itemIndex, duration, PositionOf(itemIndex, container01, item01), onProgress));
		}

		public void CancelAnimationsIfAny()
		{
			if (_animation != null)
			{
				StopCoroutine(_animation);
				_animation = null;
			}
		}

		/// <summary>
		/// 0 at the list's start, 1 at its end.
		/// </summary>
		public float GetNormalizedPosition()
		{
			return Vertical ? 1f - _scrollRect.verticalNormalizedPosition : _scrollRect.horizontalNormalizedPosition;
		}

		private IEnumerator Animate(int itemIndex, float duration, float target, Func<float, bool> onProgress)
		{
			var start = GetNormalizedPosition();
			var elapsed = 0f;
			while (true)
			{
				elapsed += Time.unscaledDeltaTime;
				var progress = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
				SetNormalizedPosition(Mathf.Lerp(start, target, progress));
				if (onProgress != null && !onProgress(progress))
				{
					_animation = null;
					yield break;
				}
				if (progress >= 1f)
				{
					break;
				}
				yield return null;
			}
			_animation = null;
			if (OnSmoothScrollComplete != null)
			{
				OnSmoothScrollComplete(itemIndex);
			}
		}

		private float ItemSize(int index)
		{
			float size;
			if (_itemSizes.TryGetValue(index, out size))
			{
				return size;
			}
			return _parameters != null ? _parameters.DefaultItemSize : 100f;
		}

		/// <summary>
		/// The position that puts the item's pivot point at the viewport's pivot point; a list
		/// shorter than its viewport stays at 0.
		/// </summary>
		private float PositionOf(int index, float viewportPivot, float itemPivot)
		{
			var start = 0f;
			var count = Mathf.Max(index, 0);
			for (int i = 0; i < count; i++)
			{
				start += ItemSize(i) + Spacing;
			}
			var contentLength = 0f;
			for (int i = 0; i < _views.Count; i++)
			{
				contentLength += ItemSize(i) + (i > 0 ? Spacing : 0f);
			}
			var viewport = _scrollRect.viewport != null ? _scrollRect.viewport : (RectTransform) _scrollRect.transform;
			var viewportLength = Vertical ? viewport.rect.height : viewport.rect.width;
			var scrollable = contentLength - viewportLength;
			if (scrollable <= 0f)
			{
				return 0f;
			}
			var distance = start + ItemSize(index) * itemPivot - viewportLength * viewportPivot;
			return Mathf.Clamp01(distance / scrollable);
		}

		private void SetNormalizedPosition(float position)
		{
			if (Vertical)
			{
				_scrollRect.verticalNormalizedPosition = 1f - position;
			}
			else
			{
				_scrollRect.horizontalNormalizedPosition = position;
			}
		}
	}
}
