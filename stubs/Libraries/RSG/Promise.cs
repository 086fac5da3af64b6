// Stands in for RSG's Promise (C-Sharp-Promise), made cancelable as the game's promises are.
using System;
using System.Collections.Generic;
using System.Linq;

namespace RSG
{
	/// <summary>
	/// A promise without value, settled by Resolve, Reject or Cancel.
	/// </summary>
	public class Promise : IPromise, ISettled
	{
		/// <summary>
		/// Raised for a rejection that reaches Done with no handler, for every kind of promise.
		/// </summary>
		public static event EventHandler<ExceptionEventArgs> UnhandledException;

		private readonly Settlement _settlement = new Settlement();

		Settlement ISettled.Settlement
		{
			get { return _settlement; }
		}

		public PromiseState CurState
		{
			get { return _settlement.State; }
		}

		/// <summary>
		/// Throws if already resolved or rejected; does nothing once cancelled.
		/// </summary>
		public void Resolve()
		{
			// Settling twice throws InvalidOperationException here, where RSG throws its
			// PromiseStateException, so a catch for that type will not take it.
			_settlement.Settle(PromiseState.Resolved, null, null);
		}

		public void Reject(Exception ex)
		{
			_settlement.Settle(PromiseState.Rejected, null, ex);
		}

		public void Cancel()
		{
			_settlement.Cancel();
		}

		public static IPromise Resolved()
		{
			var promise = new Promise();
			promise.Resolve();
			return promise;
		}

		public static IPromise Rejected(Exception ex)
		{
			var promise = new Promise();
			promise.Reject(ex);
			return promise;
		}

		public static IPromise All(params IPromise[] promises)
		{
			return All((IEnumerable<IPromise>)promises);
		}

		/// <summary>
		/// Resolves when every promise has resolved; rejects with the first rejection.
		/// </summary>
		public static IPromise All(IEnumerable<IPromise> promises)
		{
			var result = new Promise();
			var all = promises.ToList();
			var left = all.Count;
			if (left == 0)
			{
				result.Resolve();
			}
			foreach (var promise in all)
			{
				// Each promise must be this stub's own: any other IPromise makes All throw
				// ArgumentException at once, while RSG's All takes any IPromise.
				var inner = Settlement.Of(promise);
				inner.Chain(result._settlement, () =>
				{
					if (result.CurState != PromiseState.Pending)
					{
						return;
					}
					if (inner.State == PromiseState.Rejected)
					{
						result.Reject(inner.Error);
					}
					else if (--left == 0)
					{
						result.Resolve();
					}
				});
			}
			return result;
		}

		public IPromise Then(Action onResolved)
		{
			var result = new Promise();
			_settlement.ChainResolved(result._settlement, () =>
			{
				onResolved();
				result.Resolve();
			});
			return result;
		}

		public IPromise Then(Func<IPromise> onResolved)
		{
			var result = new Promise();
			// A returned promise of another IPromise class rejects the result with
			// ArgumentException, where RSG chains any IPromise.
			_settlement.ChainResolved(result._settlement, () => Settlement.Of(onResolved()).Forward(result._settlement));
			return result;
		}

		public IPromise Catch(Action<Exception> onRejected)
		{
			var result = new Promise();
			_settlement.Chain(result._settlement, () =>
			{
				if (CurState == PromiseState.Rejected)
				{
					onRejected(_settlement.Error);
				}
				result.Resolve();
			});
			return result;
		}

		public IPromise Finally(Action onComplete)
		{
			var result = new Promise();
			_settlement.Chain(result._settlement, () =>
			{
				onComplete();
				_settlement.Forward(result._settlement);
			});
			return result;
		}

		public void Done()
		{
			Catch(ex => PropagateUnhandledException(this, ex));
		}

		public void Done(Action onResolved)
		{
			Then(onResolved).Done();
		}

		public void Done(Action onResolved, Action<Exception> onRejected)
		{
			var result = new Promise();
			_settlement.Chain(result._settlement, () =>
			{
				if (CurState == PromiseState.Resolved)
				{
					onResolved();
				}
				else
				{
					onRejected(_settlement.Error);
				}
				result.Resolve();
			});
			result.Done();
		}

		internal static void PropagateUnhandledException(object sender, Exception ex)
		{
			var handler = UnhandledException;
			if (handler != null)
			{
				handler(sender, new ExceptionEventArgs(ex));
			}
		}
	}
}
