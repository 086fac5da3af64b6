using System.Collections;
using UnityEngine;

namespace Game.Core
{
	/// <summary>
	/// Runs coroutines for code that is not a behaviour.
	/// </summary>
	public interface ICoroutineRunner
	{
		Coroutine Start(IEnumerator coroutine);

		void Stop(Coroutine coroutine);
	}
}
