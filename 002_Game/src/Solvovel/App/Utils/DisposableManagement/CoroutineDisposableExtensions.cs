using System;
using Game.Core;
using UnityEngine;

namespace Solvovel.App.Utils.DisposableManagement
{
	public static class CoroutineDisposableExtensions
	{
		/// <summary>
		/// What stops the coroutine (one of ApplicationContext.CoroutineRunner's) when disposed.
		/// </summary>
		public static IDisposable AsDisposable(this Coroutine coroutine)
		{
			return new DeferredDisposable(() =>
			{
				if (coroutine != null && ApplicationContext.CoroutineRunner != null)
					ApplicationContext.CoroutineRunner.Stop(coroutine);
			});
		}
	}
}
