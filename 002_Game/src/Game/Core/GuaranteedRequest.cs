using Game.Requests;

namespace Game.Core
{
	/// <summary>
	/// A request tried until it succeeds; Result is the response converted for the caller.
	/// </summary>
	public abstract class GuaranteedRequest<TResponse, TResult, TSelf> : Request<TResponse, TSelf>
		where TSelf : GuaranteedRequest<TResponse, TResult, TSelf>
	{
		private bool _isConverted;
		private TResult _result;

		protected GuaranteedRequest(OnSuccess onSuccess, float[] timeouts)
			: base(onSuccess, null, -1, timeouts)
		{
		}

		/// <summary>
		/// The converted response, converted on the first read.
		/// </summary>
		public TResult Result
		{
			get
			{
				if (!_isConverted)
				{
					_result = Convert(Response);
					_isConverted = true;
				}
				return _result;
			}
		}

		protected abstract TResult Convert(TResponse response);
	}
}
