using System;
using System.Collections.Generic;

namespace Solvovel.App.Utils.DisposableManagement
{
	/// <summary>
	/// Collects disposables with += and disposes them all at once, in the order they were added.
	/// The collection is empty afterwards and can be filled again.
	/// </summary>
	public class DisposableCollection : IDisposable
	{
		private readonly List<IDisposable> _items = new List<IDisposable>();

		public static DisposableCollection operator +(DisposableCollection collection, IDisposable item)
		{
			if (item != null)
				collection._items.Add(item);
			return collection;
		}

		public void Dispose()
		{
			var items = _items.ToArray();
			_items.Clear();
			DisposableOwners.DisposeAll(items);
		}
	}
}
