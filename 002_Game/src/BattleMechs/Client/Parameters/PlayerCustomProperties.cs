namespace BattleMechs.Client.Parameters
{
	/// <summary>
	/// The keys of the Photon player properties that the client publishes.
	/// </summary>
	public static class PlayerCustomProperties
	{
		/// <summary>
		/// The names of the client's RPC methods, in the order that numbers them.
		/// </summary>
		public const string RpcBinding = "rpcBinding";
	}
}
