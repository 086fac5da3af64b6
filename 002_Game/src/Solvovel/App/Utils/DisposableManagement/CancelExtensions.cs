using RSG;
using Solvovel.App.Utils.Extensions;

namespace Solvovel.App.Utils.DisposableManagement
{
	public static class CancelExtensions
	{
		/// <summary>
		/// Ties the promise to the owner: the owner's DisposeBy cancels it if it is still pending.
		/// Returns the promise, so the chain goes on.
		/// </summary>
		public static TPromise CancelWith<TPromise>(this TPromise promise, object owner) where TPromise : ICancelable
		{
			new DeferredDisposable(promise.Cancel).DisposeWith(owner);
			return promise;
		}
	}
}
