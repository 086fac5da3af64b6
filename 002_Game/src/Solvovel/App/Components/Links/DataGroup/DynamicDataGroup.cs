/*
 * Feeds a data list to a scroll adapter that creates, rebinds and drops item renderers on demand.
 * OnInitialize builds the adapter on the root ScrollRect and passes this group to it. The adapter
 * then calls CreateItem and UpdateItem with data indices, and it reports the views it drops
 * through OnClearItemViews. SetData and ResetData do not build renderers; they only raise
 * DataSetChanged with the new item count.
 */
using System;
using System.Collections.Generic;
using Solvovel.App.Components.Links;
using Solvovel.App.Utils.Extensions;
using Solvovel.CMasterWrapper;
using Scripts.Utils;
using UnityEngine;
using UnityEngine.UI;
using WWR.UI.Components;
using Object = UnityEngine.Object;

namespace Solvovel.App.Components.Links.DataGroup
{
	public class DynamicDataGroup<TData, TItem> : DataGroupBase<TData, TItem>, IDynamicDataGroup
		where TItem : LinkNode, IItemRenderer<TData>, IChangeVisible, new()
	{
		protected IDynamicScrollAdapter _scrollAdapter;
		protected ScrollRect _scrollRect;
		private Vector2 _scrollValue;

		public event Action<int> DataSetChanged;

		public IDynamicScrollAdapter ScrollAdapter => _scrollAdapter;

		protected override void OnInitialize()
		{
			base.OnInitialize();
			// RequireComponent adds a ScrollRect to the root if one is missing. The empty key
			// looks up the root node itself.
			_scrollRect = RequireComponent<ScrollRect>(string.Empty);
			var scrollParams = GetComponent<DynamicScrollParams>(string.Empty);

			_scrollAdapter = DynamicScrollFactory.CreateScrollProvider(_scrollRect.gameObject);
			_scrollAdapter.Setup(scrollParams, this);
			// When the adapter drops views, RemoveItemRenderers matches them to their items,
			// removes those items from Items and disposes them.
			_scrollAdapter.OnClearItemViews += RemoveItemRenderers;
		}

		public override void Dispose()
		{
			base.Dispose();
			_scrollAdapter.OnClearItemViews -= RemoveItemRenderers;
		}

		public void UpdateScroller()
		{
			_scrollAdapter.UpdateViewSize();
		}

		public override void SetData(IList<TData> data)
		{
			// The contents are copied into the existing list. Existing renderers are cleared only
			// when the new list is empty; otherwise the adapter rebinds them.
			_data.Clear();
			_data.AddRange(data);
			if (_data.Count == 0)
			{
				ClearItems();
			}
			DataSetChanged.SafeInvoke(_data.Count);
		}

		private void ClearItems()
		{
			Items.Foreach(item =>
			{
                (item as IDisposable).May(disposable => disposable.Dispose());
			});
			Items.Clear();
		}

		public void ResetData()
		{
			DataSetChanged.SafeInvoke(_data.Count);
		}

		public GameObject CreateItem(int i)
		{
			// The item slot is Items.Count, the next free one, and i only picks the data. The
			// adapter receives the renderer's root object.
			var item = RequireItem(Items.Count);
			item.SetData(_data[i]);
			return item.Root.gameObject;
		}

		public void UpdateItem(GameObject item, int i)
		{
			var mb = Items.Find(x => x.Root == item.transform);
			if (mb != null)
			{
				mb.SetData(_data[i]);
			}
			else
			{
			}
		}

		public void SmoothCenterOn(int index, float duration)
		{
			_scrollAdapter.SmoothCenterOn(index, duration, 0.5f, 0.5f);
		}

		public void CenterOn(int index, float viewportPivot, float itemPivot)
		{
			_scrollAdapter.CenterOn(index, viewportPivot, itemPivot);
			if (_data.Count > 1)
			{
				// Maps the index to a 0..1 scroll position. For example, index 2 of 5 items gives
				// 2/4 = 0.5. With fewer than two items the divisor would be zero, so no value is
				// raised.
				ScrollValueChanged((float) index/(_data.Count - 1));
			}
		}

		public void CenterOn(int index)
		{
			_scrollAdapter.CenterOn(index);
			if (_data.Count > 1)
			{
				ScrollValueChanged((float) index / (_data.Count - 1));
			}
		}

		private void ScrollValueChanged(float value)
		{
			// Both axes get the same value, and onValueChanged is invoked by hand so that
			// listeners see the new position without a drag.
			_scrollValue.x = _scrollValue.y = value;
			_scrollRect.onValueChanged.Invoke(_scrollValue);
		}

		private void RemoveItemRenderers(List<GameObject> renderers)
		{
			foreach (var renderer in renderers)
			{
				var obj = Items.Find(x => x.Root.gameObject == renderer);
				if (obj != null)
				{
					Items.Remove(obj);
                    (obj as IDisposable).May(disposable => disposable.Dispose());
				}
			}
		}
	}
}
