using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Solvovel.App.Utils.DisposableManagement
{
	/// <summary>
	/// Disposables tied to an owner object with DisposeWith; the owner disposes them with DisposeBy.
	/// Owners are told apart by reference and are not kept alive by this table.
	/// </summary>
	public static class DisposableOwners
	{
		private static readonly ConditionalWeakTable<object, List<IDisposable>> _owned = new ConditionalWeakTable<object, List<IDisposable>>();

		internal static void Add(object owner, IDisposable item)
		{
			if (owner == null)
				throw new ArgumentNullException("owner");
			if (item == null)
				return;
			_owned.GetOrCreateValue(owner).Add(item);
		}

		/// <summary>
		/// Disposes, in the order they were tied, everything tied to the owner, and forgets it.
		/// Things tied to the owner while this runs wait for the next call.
		/// </summary>
		public static void DisposeBy(this object owner)
		{
			List<IDisposable> items;
			if (owner == null || !_owned.TryGetValue(owner, out items))
				return;
			_owned.Remove(owner);
			DisposeAll(items);
		}

		/// <summary>
		/// One failing disposable is logged and the others are still disposed.
		/// </summary>
		internal static void DisposeAll(IList<IDisposable> items)
		{
			for (int i = 0; i < items.Count; i++)
			{
				try
				{
					items[i].Dispose();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
		}
	}
}
