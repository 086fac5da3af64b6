/*
 * Lets callers test a collection for null or no items in one call.
 */
using System.Collections.Generic;

namespace PS.Common.Extensions
{
	public static class CollectionExtensions
	{
		public static bool IsNullOrEmpty<T>(this ICollection<T> collection)
		{
			return collection == null || collection.Count == 0;
		}
	}
}
