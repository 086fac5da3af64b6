using System;
using Solvovel.App.Utils.DisposableManagement;

namespace Solvovel.App.Utils.Extensions
{
	public static class DisposableExtensions
	{
		/// <summary>
		/// Ties the disposable to the owner: the owner's DisposeBy disposes it. Returns the
		/// disposable.
		/// </summary>
		public static T DisposeWith<T>(this T disposable, object owner) where T : IDisposable
		{
			DisposableOwners.Add(owner, disposable);
			return disposable;
		}
	}
}
