using System;

namespace Game.Common
{
	/// <summary>
	/// A collection that reports each change with the change and itself.
	/// </summary>
	public interface IObservableCollection<T>
	{
		event Action<CollectionChangeInfo<T>, IObservableCollection<T>> ChangedEvent;
	}
}
