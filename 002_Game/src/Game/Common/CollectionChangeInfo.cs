namespace Game.Common
{
	/// <summary>
	/// One change of an observable collection: the item that came in and the one that went out
	/// (null where there was none). Collections may reuse one instance for every change.
	/// </summary>
	public class CollectionChangeInfo<T>
	{
		public T addedItem;
		public T removedItem;
	}
}
