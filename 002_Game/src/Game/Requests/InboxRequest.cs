namespace Game.Requests
{
	/// <summary>
	/// A request to the player's inbox on the server, tried again as Request does.
	/// </summary>
	public abstract class InboxRequest<TResponse, TSelf> : Request<TResponse, TSelf>
		where TSelf : InboxRequest<TResponse, TSelf>
	{
		protected InboxRequest(OnSuccess onSuccess, OnFailure onFailure, int maxTryCount, float[] timeouts)
			: base(onSuccess, onFailure, maxTryCount, timeouts)
		{
		}
	}
}
