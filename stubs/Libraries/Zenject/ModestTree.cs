// Stands in for Zenject's ModestTree namespace: its LinqExtensions' Join.
using System.Collections.Generic;

namespace ModestTree
{
	public static class LinqExtensions
	{
		/// <summary>
		/// The values joined by the separator.
		/// </summary>
		public static string Join(this IEnumerable<string> values, string separator)
		{
			return string.Join(separator, values);
		}
	}
}
