namespace Game.Common
{
	/// <summary>
	/// A shared empty array per element type, for collections that start empty.
	/// </summary>
	public static class Array<T>
	{
		public static readonly T[] empty = new T[0];
	}
}
