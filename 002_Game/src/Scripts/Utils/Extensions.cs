using System;
using System.Collections.Generic;
using BattleMechs.Client;
using BattleMechs.Client.Message;

namespace Scripts.Utils
{
	/// <summary>
	/// Null-safe calls of callbacks and events, and small collection helpers.
	/// </summary>
	public static class Extensions
	{
		public static void SafeInvoke(this Action action)
		{
			if (action != null)
				action();
		}

		public static void SafeInvoke<T>(this Action<T> action, T arg)
		{
			if (action != null)
				action(arg);
		}

		public static void SafeInvoke<T1, T2>(this Action<T1, T2> action, T1 arg1, T2 arg2)
		{
			if (action != null)
				action(arg1, arg2);
		}

		public static void SafeInvoke<T1, T2, T3>(this Action<T1, T2, T3> action, T1 arg1, T2 arg2, T3 arg3)
		{
			if (action != null)
				action(arg1, arg2, arg3);
		}

		public static void SafeInvoke(this ErrorCallback callback, int status, ResponseError code, ErrorMessage message)
		{
			if (callback != null)
				callback(status, code, message);
		}

		/// <summary>
		/// Invokes the callback only when the condition holds.
		/// </summary>
		public static void SafeInvokeCondition<T>(this Action<T> action, bool condition, T arg)
		{
			if (condition && action != null)
				action(arg);
		}

		public static void Foreach<T>(this IEnumerable<T> source, Action<T> action)
		{
			foreach (var item in source)
				action(item);
		}

		public static bool IsNullOrEmpty<T>(this ICollection<T> collection)
		{
			return collection == null || collection.Count == 0;
		}

		/// <summary>
		/// True when the index addresses an element of a list of the given length.
		/// </summary>
		public static bool InListRange(this int index, int count)
		{
			return index >= 0 && index < count;
		}

		public static bool InListRange<T>(this int index, ICollection<T> list)
		{
			return list != null && index.InListRange(list.Count);
		}

		/// <summary>
		/// Destroys the object unless it is already gone.
		/// </summary>
		public static void SafeDestroy(this UnityEngine.GameObject gameObject)
		{
			if (gameObject != null)
				UnityEngine.Object.Destroy(gameObject);
		}

		/// <summary>
		/// The text as UTF-8, the encoding request bodies declare.
		/// </summary>
		public static byte[] GetBytes(this string text)
		{
			return System.Text.Encoding.UTF8.GetBytes(text);
		}
	}
}
