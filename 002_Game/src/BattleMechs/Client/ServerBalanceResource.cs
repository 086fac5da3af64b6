using System;
using Game.Core;
using RestClient;

namespace BattleMechs.Client
{
	/// <summary>
	/// Client for the "balance" endpoints. Answers reach the caller raw, so they can be kept on disk
	/// and read again later. Each call returns the Holder for the request.
	/// </summary>
	public class ServerBalanceResource : AbstractResource
	{
		/// <summary>
		/// The balance set asked for; its number is sent in the path.
		/// </summary>
		public enum BalanceType
		{
			Default,
			Training
		}

		public ServerBalanceResource() : base("balance") {}

		/// <summary>
		/// The current balance of the type; the server answers NOT_MODIFIED when version is the
		/// current one.
		/// </summary>
		public Holder GetActual(BalanceType type, string version, Action<RawResponse> onSuccess, ErrorCallback onError)
		{
			return DoGetMsgPack("actual", TypeAndVersion(type, version), onSuccess, onError);
		}

		/// <summary>
		/// The balance of the type at that version.
		/// </summary>
		public Holder GetVersion(BalanceType type, string version, Action<RawResponse> onSuccess, ErrorCallback onError)
		{
			return DoGetMsgPack("version", TypeAndVersion(type, version), onSuccess, onError);
		}

		/// <summary>
		/// Example: Training and "ab12" give "1/ab12"; no version is sent as "null".
		/// </summary>
		private static string TypeAndVersion(BalanceType type, string version)
		{
			return string.Format("{0}/{1}", (int)type, Uri.EscapeDataString(version ?? "null"));
		}
	}
}
