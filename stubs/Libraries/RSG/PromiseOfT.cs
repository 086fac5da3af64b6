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

		public IPromise Then(Action<T> onResolved)
		{
			return Then(onResolved, null);
		}

		public IPromise Then(Action<T> onResolved, Action<Exception> onRejected)
		{
			var result = new Promise();
			var next = Settlement.Of(result);
			_settlement.Chain(next, () =>
			{
				if (CurState == PromiseState.Resolved)
				{
					onResolved(Value);
				}
				else if (onRejected != null)
				{
					onRejected(_settlement.Error);
				}
				else
				{
					result.Reject(_settlement.Error);
					return;
				}
				result.Resolve();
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

		public IPromise<TConvert> Then<TConvert>(Func<T, IPromise<TConvert>> onResolved)
		{
			var result = new Promise<TConvert>();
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

		public IPromise<T> Finally(Action onComplete)
		{
			var result = new Promise<T>();
			_settlement.Chain(result._settlement, () =>
			{
				onComplete();
				_settlement.Forward(result._settlement);
			});
			return result;
		}

		public void Done()
		{
			Catch(ex => Promise.PropagateUnhandledException(this, ex));
		}

		public void Done(Action<T> onResolved)
		{
			Then(onResolved).Done();
		}

		public void Done(Action<T> onResolved, Action<Exception> onRejected)
		{
			Then(onResolved, onRejected).Done();
		}
	}
}
