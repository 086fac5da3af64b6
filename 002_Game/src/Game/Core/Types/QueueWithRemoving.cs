using System.Collections.Generic;

namespace Game.Core.Types
{
	/// <summary>
	/// A first-in first-out queue that can also drop an item from anywhere in it.
	/// </summary>
	public class QueueWithRemoving<T>
	{
		private readonly LinkedList<T> _items = new LinkedList<T>();

		public int Count
		{
			get { return _items.Count; }
		}

		public void Enqueue(T item)
		{
			_items.AddLast(item);
		}

		/// <summary>
		/// Takes the oldest item; the queue must not be empty.
		/// </summary>
		public T Dequeue()
		{
			var item = _items.First.Value;
			_items.RemoveFirst();
			return item;
		}

		public bool Contains(T item)
		{
			return _items.Contains(item);
		}

		/// <summary>
		/// Drops the oldest occurrence of the item; false when it is not queued.
		/// </summary>
		public bool Remove(T item)
		{
			return _items.Remove(item);
		}
	}
}
