/*
 * Adapts the value-carrying Request to calls with no result. Subclasses implement the Action-based
 * DoRequest, and the sealed override wraps its success callback so the base request receives null
 * as the object result.
 */
using System;
using BattleMechs.Client;
using Game.Core;

namespace Game.Requests
{
	/// <summary>
	/// A Request whose success carries no data.
	/// </summary>
	public abstract class Request<TSelf> : Request<object, TSelf>
		where TSelf : Request<TSelf>
	{
		protected Request(OnSuccess onSuccess, OnFailure onFailure, int maxTryCount, float[] timeouts)
			: base(onSuccess, onFailure, maxTryCount, timeouts)
		{
		}

		protected abstract Holder DoRequest(Action onSuccess, ErrorCallback onFailure);

		protected sealed override Holder DoRequest(Action<object> onSuccess, ErrorCallback onFailure)
		{
			return DoRequest(() => onSuccess(null), onFailure);
		}
	}
}
