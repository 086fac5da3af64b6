using System;

namespace Solvovel.App.Utils.DisposableManagement
{
	/// <summary>
	/// Runs the given action on the first Dispose; later calls do nothing.
	/// </summary>
	public sealed class DeferredDisposable : IDisposable
	{
		private Action _onDispose;

		public DeferredDisposable(Action onDispose)
		{
			_onDispose = onDispose;
		}

		public void Dispose()
		{
			var onDispose = _onDispose;
			_onDispose = null;
			if (onDispose != null)
				onDispose();
		}
	}
}
