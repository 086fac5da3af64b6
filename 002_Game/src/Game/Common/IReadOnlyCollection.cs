namespace Game.Common
{
	/// <summary>
	/// Indexed read access to the first count items of a collection.
	/// </summary>
	public interface IReadOnlyCollection<T>
	{
		int count { get; }

		T this[int index] { get; }
	}
}
