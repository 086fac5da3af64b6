using System;
using Scripts.Utils;
using ZENRIVAN.ResourceSystem.Infrastructure;
using ZENRIVAN.ResourceSystem.ResourceProviders.AssetsProvider;

namespace Game.Core
{
	/// <summary>
	/// A load of ResourcesService through the resource system; Resource stays null for an asset
	/// that could not be loaded.
	/// </summary>
	public class ResourceLoadRequest : IResourceLoadRequest
	{
		private LoadAssetRequest<UnityEngine.Object> _request;

		public event Action OnResourceLoaded;

		public float Progress { get; private set; }

		/// <summary>
		/// A RequestPriority value (Low 0 … Critical 3); a change reorders the queued load.
		/// </summary>
		public int Priority
		{
			get { return (int)_request.Priority; }
			set { _request.Priority = (RequestPriority)value; }
		}

		public bool IsLoaded { get; private set; }

		public UnityEngine.Object Resource { get; private set; }

		internal void Bind(LoadAssetRequest<UnityEngine.Object> request)
		{
			_request = request;
		}

		internal void OnProgress(float progress)
		{
			Progress = progress;
		}

		internal void OnLoaded(UnityEngine.Object resource)
		{
			Resource = resource;
			Progress = 1f;
			IsLoaded = true;
			OnResourceLoaded.SafeInvoke();
		}
	}
}
