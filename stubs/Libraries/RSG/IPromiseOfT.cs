// Stands in for RSG's IPromise<T> (C-Sharp-Promise), made cancelable as the game's promises are.
using System;

namespace RSG
{
	/// <summary>
	/// A promise of a value. Handlers added to a settled promise run at once.
	/// </summary>
	public interface IPromise<T> : ICancelable
	{
		PromiseState CurState { get; }

		/// <summary>
		/// The result resolves with the same value once the handler has run.
		/// </summary>
		IPromise<T> Then(Action<T> onResolved);

		/// <summary>
		/// Chains the promise the handler returns: the result settles as that one does.
		/// </summary>
		IPromise Then(Func<T, IPromise> onResolved);

		/// <summary>
		/// Turns the value into another.
		/// </summary>
		IPromise<TConvert> Then<TConvert>(Func<T, TConvert> transform);

		/// <summary>
		/// The result resolves with the default value once the handler has taken the rejection, or
		/// with this one's value.
		/// </summary>
		IPromise<T> Catch(Action<Exception> onRejected);

		/// <summary>
		/// Runs on resolve or reject (not on cancel); the result then settles as this one did.
		/// </summary>
		IPromise Finally(Action onComplete);

		/// <summary>
		/// Ends the chain: a rejection left unhandled, or thrown by the handler, raises
		/// Promise.UnhandledException.
		/// </summary>
		void Done(Action<T> onResolved);

		void Done(Action<T> onResolved, Action<Exception> onRejected);
	}
}
