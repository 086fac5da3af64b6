namespace Game.Requests
{
	/// <summary>
	/// An inbox request whose success carries no data.
	/// </summary>
	public abstract class InboxRequest<TSelf> : Request<TSelf>
		where TSelf : InboxRequest<TSelf>
	{
		protected InboxRequest(OnSuccess onSuccess, OnFailure onFailure, int maxTryCount, float[] timeouts)
			: base(onSuccess, onFailure, maxTryCount, timeouts)
		{
		}
	}
}
