using Game.Requests;

namespace Game.Core
{
	/// <summary>
	/// A retried request whose response is used as it comes.
	/// </summary>
	public abstract class SimpleGuaranteedRequest<TResponse, TSelf> : Request<TResponse, TSelf>
		where TSelf : SimpleGuaranteedRequest<TResponse, TSelf>
	{
		protected SimpleGuaranteedRequest(OnSuccess onSuccess, OnFailure onFailure, int maxTryCount, float[] timeouts)
			: base(onSuccess, onFailure, maxTryCount, timeouts)
		{
		}
	}
}
