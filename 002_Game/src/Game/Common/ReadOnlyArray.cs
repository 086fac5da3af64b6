namespace Game.Common
{
	/// <summary>
	/// Read access to a whole array without handing out the array itself.
	/// </summary>
	public struct ReadOnlyArray<T>
	{
		private readonly T[] _array;

		public ReadOnlyArray(T[] array)
		{
			_array = array;
		}

		/// <summary>
		/// 0 for a default (arrayless) value.
		/// </summary>
		public int count
		{
			get { return _array != null ? _array.Length : 0; }
		}

		public T this[int index]
		{
			get { return _array[index]; }
		}
	}
}
