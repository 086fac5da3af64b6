using System;
using System.Collections.Generic;
using Scripts.Utils;
using Solvovel.App.Components.Widgets;
using Solvovel.App.Utils.Extensions;
using UnityEngine;

namespace Solvovel.App.Components.DataGroup
{
	/// <summary>
	/// A widget showing one copy of the item prefab per data element, as its own children and in
	/// data order. SetData gives the existing items the new data, makes more as needed and destroys
	/// the ones left over; each new item runs the setups given to SetupItem.
	/// </summary>
	public class DataGroupWidget<TData, TItem> : BaseWidget
		where TItem : BaseWidget, IItemRenderer<TData>
	{
		[SerializeField]
		private GameObject _itemPrefab;

		protected readonly List<TData> _data = new List<TData>();
		protected readonly List<TItem> _items = new List<TItem>();
		private readonly List<Action<TItem>> _setupers = new List<Action<TItem>>();

		public GameObject ItemPrefab => _itemPrefab;

		public IList<TData> Data => _data;

		public List<TItem> Items => _items;

		/// <summary>
		/// Runs the setup on the items there now and on every item made later.
		/// </summary>
		public void SetupItem(Action<TItem> setup)
		{
			_setupers.Add(setup);
			_items.ToArray().Foreach(setup);
		}

		public virtual void SetData(IList<TData> data)
		{
			_data.Clear();
			_data.AddRange(data);
			for (int i = 0; i < _data.Count; i++)
			{
				var item = i < _items.Count ? _items[i] : CreateItem();
				item.SetVisible(true);
				item.SetData(_data[i]);
			}
			for (int i = _items.Count - 1; i >= _data.Count; i--)
			{
				var item = _items[i];
				_items.RemoveAt(i);
				(item as IDisposable).May(disposable => disposable.Dispose());
				Destroy(item.gameObject);
			}
		}

		private TItem CreateItem()
		{
			var item = Instantiate(_itemPrefab, transform, false).GetComponent<TItem>();
			_items.Add(item);
			_setupers.ToArray().Foreach(setup => setup(item));
			return item;
		}
	}
}
