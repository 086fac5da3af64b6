using System;
using Scripts.Utils;

namespace Solvovel.App.Components.Links.DataGroup
{
	/// <summary>
	/// A data group over a fixed set of placeholders: item i is the placeholder i itself, nothing is
	/// copied, and the items left without data are hidden and kept for the next data.
	/// </summary>
	public class ConstDataGroup<TData, TItem> : PlaceholderDataGroup<TData, TItem>
		where TItem : LinkNode, IItemRenderer<TData>, IChangeVisible, new()
	{
		protected override TItem RequireItem(int itemIndex)
		{
			if (itemIndex < _items.Count)
				return _items[itemIndex];
			if (itemIndex >= _placeHolders.Count)
				throw new ArgumentException("Not enough placeholders!");
			var item = new TItem();
			item.SetRoot(_placeHolders[itemIndex]);
			_items.Add(item);
			_setupers.ToArray().Foreach(setup => setup(item));
			return item;
		}

		protected override void RemoveItemsFrom(int itemIndex)
		{
			for (int i = itemIndex; i < _items.Count; i++)
			{
				_items[i].SetVisible(false);
			}
		}
	}
}
