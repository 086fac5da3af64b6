using Game.Core;

namespace BattleMechs.Client
{
	/// <summary>
	/// The holder of a hangar request: releasing it cancels the request, so its answer is dropped.
	/// </summary>
	public class RequestHolder : Holder
	{
		private readonly HangarClient _client;
		private readonly RequestInfo _request;

		public RequestHolder(HangarClient client, RequestInfo request)
		{
			_client = client;
			_request = request;
		}

		protected override void OnRelease()
		{
			_client.Cancel(_request);
		}
	}
}
