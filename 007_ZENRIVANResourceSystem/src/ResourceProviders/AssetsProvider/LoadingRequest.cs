/*
 * Lightweight loading task that reports progress and the final response through events. Each raise
 * copies the delegate first, so a handler removed between the check and the call cannot cause a
 * null invocation.
 */
using System;
using ZENRIVAN.Common.Responses;

namespace ZENRIVAN.ResourceSystem.ResourceProviders.AssetsProvider
{
	public class LoadingRequest<TResultType>
	{
		public event ZENRIVAN.ResourceSystem.Infrastructure.OnProgress ProgressChanged;
		public event Action<ObjectResponse<TResultType>> LoadComplete;

		#region Public methods

		public virtual void OnProgressChanged(float progress)
		{

			var handler = ProgressChanged;
			if (handler != null)
				handler(progress);
		}

		public virtual void OnLoadComplete(ObjectResponse<TResultType> response)
		{

			var handler = LoadComplete;
			if (handler != null)
				handler(response);
		}

		#endregion

	}
}
