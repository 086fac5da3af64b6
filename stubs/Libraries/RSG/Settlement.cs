// Stands in for the inner state of RSG's promises: the outcome one promise reaches and the handlers waiting for it.
using System;
using System.Collections.Generic;

namespace RSG
{
	/// <summary>
	/// A promise's state, value or error, and the handlers that run once it settles.
	/// </summary>
	internal sealed class Settlement
	{
		private List<Action> _handlers = new List<Action>();

		public PromiseState State { get; private set; }

		public object Value { get; private set; }

		public Exception Error { get; private set; }

		/// <summary>
		/// Settles once. A cancelled promise ignores a late outcome; a settled one refuses a second.
		/// </summary>
		public void Settle(PromiseState state, object value, Exception error)
		{
			if (State == PromiseState.Cancelled)
			{
				return;
			}
			if (State != PromiseState.Pending)
			{
				throw new InvalidOperationException("Attempt to settle a promise that is already " + State + " as " + state + ".");
			}
			State = state;
			Value = value;
			Error = error;
			var handlers = _handlers;
			_handlers = null;
			foreach (var handler in handlers)
			{
				handler();
			}
		}

		public void Cancel()
		{
			if (State == PromiseState.Pending)
			{
				Settle(PromiseState.Cancelled, null, null);
			}
		}

		/// <summary>
		/// Runs the step once this settles, for a promise chained after it: nothing if that one was
		/// cancelled meanwhile, a cancel if this one was, and a rejection of it if the step throws.
		/// </summary>
		public void Chain(Settlement next, Action step)
		{
			Action handler = () =>
			{
				if (next.State == PromiseState.Cancelled)
				{
					return;
				}
				if (State == PromiseState.Cancelled)
				{
					next.Cancel();
					return;
				}
				try
				{
					step();
				}
				catch (Exception ex)
				{
					if (next.State == PromiseState.Pending)
					{
						next.Settle(PromiseState.Rejected, null, ex);
					}
				}
			};
			if (State == PromiseState.Pending)
			{
				_handlers.Add(handler);
			}
			else
			{
				handler();
			}
		}

		/// <summary>
		/// Like Chain, for a step that needs a value: a rejection goes on to next untouched.
		/// </summary>
		public void ChainResolved(Settlement next, Action step)
		{
			Chain(next, () =>
			{
				if (State == PromiseState.Rejected)
				{
					next.Settle(PromiseState.Rejected, null, Error);
				}
				else
				{
					step();
				}
			});
		}

		/// <summary>
		/// Settles next as this one settles: the promise a handler returned decides its chain.
		/// </summary>
		public void Forward(Settlement next)
		{
			Chain(next, () => next.Settle(State, Value, Error));
		}

		/// <summary>
		/// The inner state of a promise that a handler returned.
		/// </summary>
		public static Settlement Of(object promise)
		{
			var settled = promise as ISettled;
			if (settled == null)
			{
				throw new ArgumentException("Not a promise of this library: " + promise);
			}
			return settled.Settlement;
		}
	}

	/// <summary>
	/// Gives the chain access to a promise's inner state.
	/// </summary>
	internal interface ISettled
	{
		Settlement Settlement { get; }
	}
}
