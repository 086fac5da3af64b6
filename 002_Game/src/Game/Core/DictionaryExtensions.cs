using System.Collections.Generic;

namespace Game.Core
{
	public static class DictionaryExtensions
	{
		/// <summary>
		/// True for a null dictionary or one without entries.
		/// </summary>
		public static bool IsNullOrEmpty<TKey, TValue>(this Dictionary<TKey, TValue> dictionary)
		{
			return dictionary == null || dictionary.Count == 0;
		}
	}
}
