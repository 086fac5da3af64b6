using System;
using System.Collections.Generic;
using Solvovel.App.Utils.Extensions;
using Object = UnityEngine.Object;

namespace Solvovel.App.Components.Links.DataGroup
{
	/// <summary>
	/// Shows one item per data element, in order: the existing items are given the new data and
	/// shown, more are made as needed, and the ones left over are removed.
	/// </summary>
	public class DataGroup<TData, TItem> : DataGroupBase<TData, TItem>
		where TItem : LinkNode, IItemRenderer<TData>, IChangeVisible, new()
	{
		public override void SetData(IList<TData> data)
		{
			_data.Clear();
			_data.AddRange(data);
			for (int i = 0; i < _data.Count; i++)
			{
				var item = RequireItem(i);
				item.SetData(_data[i]);
				item.SetVisible(true);
			}
			RemoveItemsFrom(_data.Count);
		}

		/// <summary>
		/// Drops the items from the index on: each disposable one is disposed and its object
		/// destroyed.
		/// </summary>
		protected virtual void RemoveItemsFrom(int itemIndex)
		{
			for (int i = _items.Count - 1; i >= itemIndex; i--)
			{
				var item = _items[i];
				_items.RemoveAt(i);
				(item as IDisposable).May(disposable => disposable.Dispose());
				Object.Destroy(item.Root.gameObject);
			}
		}
	}
}
