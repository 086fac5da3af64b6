// Stands in for RSG's Promise<T> (C-Sharp-Promise), made cancelable as the game's promises are.
using System;

namespace RSG
{
	/// <summary>
	/// A promise of a value, settled by Resolve, Reject or Cancel.
	/// </summary>
	public class Promise<T> : IPromise<T>, ISettled
	{
		private readonly Settlement _settlement = new Settlement();

		Settlement ISettled.Settlement
		{
			get { return _settlement; }
		}

		public PromiseState CurState
		{
			get { return _settlement.State; }
		}

		private T Value
		{
			get { return (T)_settlement.Value; }
		}

		/// <summary>
		/// Throws if already resolved or rejected; does nothing once cancelled.
		/// </summary>
		public void Resolve(T value)
		{
			_settlement.Settle(PromiseState.Resolved, value, null);
		}

		public void Reject(Exception ex)
		{
			_settlement.Settle(PromiseState.Rejected, null, ex);
		}

		public void Cancel()
		{
			_settlement.Cancel();
		}

		public static IPromise<T> Resolved(T value)
		{
			var promise = new Promise<T>();
			promise.Resolve(value);
			return promise;
		}

		/// <summary>
		/// Returns a promise of the same value, resolved with it after the handler runs; RSG's
		/// Then(Action&lt;T&gt;) returns a promise without a value.
		/// </summary>
		public IPromise<T> Then(Action<T> onResolved)
		{
			var result = new Promise<T>();
			_settlement.ChainResolved(result._settlement, () =>
			{
				onResolved(Value);
				result.Resolve(Value);
			});
			return result;
		}

		public IPromise Then(Func<T, IPromise> onResolved)
		{
			var result = new Promise();
			var next = Settlement.Of(result);
			_settlement.ChainResolved(next, () => Settlement.Of(onResolved(Value)).Forward(next));
			return result;
		}

		public IPromise<TConvert> Then<TConvert>(Func<T, TConvert> transform)
		{
			var result = new Promise<TConvert>();
			_settlement.ChainResolved(Settlement.Of(result), () => result.Resolve(transform(Value)));
			return result;
		}

		public IPromise<T> Catch(Action<Exception> onRejected)
		{
			var result = new Promise<T>();
			_settlement.Chain(result._settlement, () =>
			{
				if (CurState == PromiseState.Rejected)
				{
					onRejected(_settlement.Error);
					result.Resolve(default(T));
				}
				else
				{
					result.Resolve(Value);
				}
			});
			return result;
		}

		public IPromise Finally(Action onComplete)
		{
			var result = new Promise();
			var next = Settlement.Of(result);
			_settlement.Chain(next, () =>
			{
				onComplete();
				_settlement.Forward(next);
			});
			return result;
		}

		public void Done(Action<T> onResolved)
		{
			Then(onResolved).Catch(ex => Promise.PropagateUnhandledException(this, ex));
		}

		public void Done(Action<T> onResolved, Action<Exception> onRejected)
		{
			var result = new Promise();
			_settlement.Chain(Settlement.Of(result), () =>
			{
				if (CurState == PromiseState.Resolved)
				{
					onResolved(Value);
				}
				else
				{
					onRejected(_settlement.Error);
				}
				result.Resolve();
			});
			result.Done();
		}
	}
}
