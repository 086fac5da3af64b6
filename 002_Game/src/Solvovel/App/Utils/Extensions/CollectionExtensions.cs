using System;
using System.Collections.Generic;

namespace Solvovel.App.Utils.Extensions
{
	public static class CollectionExtensions
	{
		/// <summary>
		/// Calls the action on each element in order.
		/// </summary>
		public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
		{
			foreach (var item in source)
				action(item);
		}

		/// <summary>
		/// The element at the index, or the default when the list is null or the index is outside it.
		/// </summary>
		public static T GetSafe<T>(this IList<T> list, int index)
		{
			return list != null && index >= 0 && index < list.Count ? list[index] : default(T);
		}

		/// <summary>
		/// The value under the key, or the default when the dictionary is null or lacks the key.
		/// </summary>
		public static TValue GetSafe<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
		{
			TValue value;
			return dictionary != null && key != null && dictionary.TryGetValue(key, out value) ? value : default(TValue);
		}

		public static bool IsNullOrEmpty<T>(this IList<T> list)
		{
			return list == null || list.Count == 0;
		}

		public static bool IsNullOrEmpty<TKey, TValue>(this IDictionary<TKey, TValue> dictionary)
		{
			return dictionary == null || dictionary.Count == 0;
		}

		/// <summary>
		/// A new list of the elements that pass, in their order.
		/// </summary>
		public static List<T> Filter<T>(this IEnumerable<T> source, Func<T, bool> predicate)
		{
			var result = new List<T>();
			Filter(source, predicate, result);
			return result;
		}

		/// <summary>
		/// Appends the elements that pass to the given list.
		/// </summary>
		public static void Filter<T>(this IEnumerable<T> source, Func<T, bool> predicate, List<T> result)
		{
			foreach (var item in source)
			{
				if (predicate(item))
					result.Add(item);
			}
		}

		/// <summary>
		/// A new list of the converted elements, in their order.
		/// </summary>
		public static List<TResult> Map<T, TResult>(this IEnumerable<T> source, Func<T, TResult> selector)
		{
			var result = new List<TResult>();
			Map(source, selector, result);
			return result;
		}

		/// <summary>
		/// Appends the converted elements to the given list.
		/// </summary>
		public static void Map<T, TResult>(this IEnumerable<T> source, Func<T, TResult> selector, List<TResult> result)
		{
			foreach (var item in source)
				result.Add(selector(item));
		}

		/// <summary>
		/// The sum of the selected values; a null source (a dictionary's GetSafe miss) sums to 0.
		/// </summary>
		public static int SumIt<T>(this IEnumerable<T> source, Func<T, int> selector)
		{
			var sum = 0;
			if (source == null)
				return sum;
			foreach (var item in source)
				sum += selector(item);
			return sum;
		}
	}
}
