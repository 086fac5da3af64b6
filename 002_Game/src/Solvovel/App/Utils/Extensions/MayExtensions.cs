using System;

namespace Solvovel.App.Utils.Extensions
{
	/// <summary>
	/// Calls that happen only when there is something to call them on: a reference that is not
	/// null (a destroyed Unity object counts as null) or a condition that holds.
	/// </summary>
	public static class MayExtensions
	{
		public static void May<T>(this T target, Action<T> action) where T : class
		{
			if (Exists(target))
				action(target);
		}

		/// <summary>
		/// The selector's result, or the default of its type when there is no target.
		/// </summary>
		public static TResult May<T, TResult>(this T target, Func<T, TResult> selector) where T : class
		{
			return Exists(target) ? selector(target) : default(TResult);
		}

		public static void May(this bool condition, Action action)
		{
			if (condition)
				action();
		}

		public static TResult May<TResult>(this bool condition, Func<TResult> selector)
		{
			return condition ? selector() : default(TResult);
		}

		private static bool Exists<T>(T target) where T : class
		{
			var unityObject = target as UnityEngine.Object;
			return unityObject != null ? (bool)unityObject : target != null;
		}
	}
}
