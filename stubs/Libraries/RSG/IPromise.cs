// Stands in for RSG's IPromise (C-Sharp-Promise), made cancelable as the game's promises are.
using System;

namespace RSG
{
	/// <summary>
	/// A promise without value. Handlers added to a settled promise run at once.
	/// </summary>
	public interface IPromise : ICancelable
	{
		PromiseState CurState { get; }

		IPromise Then(Action onResolved);

		/// <summary>
		/// Chains the promise the handler returns: the result settles as that one does.
		/// </summary>
		IPromise Then(Func<IPromise> onResolved);

		/// <summary>
		/// The result resolves once the handler has taken the rejection, or as this one resolves.
		/// </summary>
		IPromise Catch(Action<Exception> onRejected);

		/// <summary>
		/// Runs on resolve or reject (not on cancel); the result then settles as this one did.
		/// </summary>
		IPromise Finally(Action onComplete);

		/// <summary>
		/// Ends the chain: a rejection left unhandled raises Promise.UnhandledException.
		/// </summary>
		void Done();

		void Done(Action onResolved);

		void Done(Action onResolved, Action<Exception> onRejected);
	}
}
