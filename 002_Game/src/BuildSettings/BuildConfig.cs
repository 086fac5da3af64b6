using UnityEngine;

namespace BuildSettings
{
	/// <summary>
	/// The settings a client build is made with.
	/// </summary>
	public class BuildConfig
	{
		public BuildConfig(RuntimePlatform platform)
		{
			ClientNetworkPlatform = platform == RuntimePlatform.IPhonePlayer ? "ios" : platform.ToString().ToLowerInvariant();
		}

		/// <summary>
		/// The store platform the client reports to the servers (hangar rooms, invitations,
		/// matchmaking): only clients of one platform play together.
		/// </summary>
		public string ClientNetworkPlatform { get; set; }
	}
}
