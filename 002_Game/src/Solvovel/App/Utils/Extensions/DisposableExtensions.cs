using System;
using Solvovel.App.Utils.DisposableManagement;

namespace Solvovel.App.Utils.Extensions
{
	public static class DisposableExtensions
	{
		/// <summary>
		/// Ties the disposable to the owner: the owner's DisposeBy disposes it.
		/// </summary>
		public static void DisposeWith(this IDisposable disposable, object owner)
		{
			DisposableOwners.Add(owner, disposable);
		}
	}
}
