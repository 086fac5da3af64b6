using System;
using System.Collections.Generic;
using Scripts.Utils;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Solvovel.App.Components.Links.DataGroup
{
	/// <summary>
	/// A list of data shown by item renderers. The item template is the "#item" node: it is hidden
	/// on initialize, and RequireItem copies it into its parent (ContentRoot) when an item is
	/// wanted beyond the existing ones. Each new item runs the setups given to SetupItem.
	/// </summary>
	public abstract class DataGroupBase<TData, TItem> : LinkNode, IDisposable
	{
		public const string ItemKey = "#item";

		protected readonly List<TData> _data = new List<TData>();
		protected readonly List<TItem> _items = new List<TItem>();
		protected readonly List<Action<TItem>> _setupers = new List<Action<TItem>>();

		private GameObject _itemTemplate;

		public IList<TData> Data => _data;

		public List<TItem> Items => _items;

		/// <summary>
		/// Where new items are put: the parent of the item template, else the group's own node.
		/// </summary>
		public Transform ContentRoot { get; protected set; }

		public abstract void SetData(IList<TData> data);

		/// <summary>
		/// Runs the setup on the items there now and on every item made later.
		/// </summary>
		public void SetupItem(Action<TItem> setup)
		{
			_setupers.Add(setup);
			_items.ToArray().Foreach(setup);
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();
			ContentRoot = Root;
			InitializeItemViewBase();
		}

		protected virtual void InitializeItemViewBase()
		{
			_itemTemplate = GetGameObject(ItemKey);
			if (_itemTemplate == null)
				return;
			ContentRoot = _itemTemplate.transform.parent;
			_itemTemplate.SetActive(false);
		}

		/// <summary>
		/// The item at the index, made from the template when there is none yet.
		/// </summary>
		protected virtual TItem RequireItem(int itemIndex)
		{
			if (itemIndex < _items.Count)
				return _items[itemIndex];
			if (_itemTemplate == null)
				throw new InvalidOperationException(string.Format("Data group [{0}] has no {1} template", Root, ItemKey));
			var view = Object.Instantiate(_itemTemplate, ContentRoot, false);
			view.name = _itemTemplate.name + _items.Count;
			var item = CreateItem(view);
			_items.Add(item);
			_setupers.ToArray().Foreach(setup => setup(item));
			return item;
		}

		/// <summary>
		/// A component item is the copy's component; any other item is links over the copy.
		/// </summary>
		private static TItem CreateItem(GameObject view)
		{
			if (typeof(Component).IsAssignableFrom(typeof(TItem)))
				return (TItem)(object)view.GetComponent(typeof(TItem));
			var links = (LinkNode)(object)Activator.CreateInstance<TItem>();
			links.SetRoot(view.transform);
			return (TItem)(object)links;
		}

		/// <summary>
		/// Disposes the items that are disposable and what was tied to the group with DisposeWith.
		/// </summary>
		public virtual void Dispose()
		{
			_items.ForEach(item => (item as IDisposable).May(disposable => disposable.Dispose()));
			this.DisposeBy();
		}
	}
}
