namespace Scripts.Utils.ExitGames.Client.Photon.Extended
{
	/// <summary>
	/// The game's values kept in a Photon player's custom properties.
	/// </summary>
	public static class PhotonPlayerExtensions
	{
		/// <summary>
		/// The squad the player is in ("squadId", which SquadManager sets), or null.
		/// </summary>
		public static string SquadId(this PhotonPlayer player)
		{
			object squadId;
			return player != null && player.customProperties != null && player.customProperties.TryGetValue("squadId", out squadId) ? squadId as string : null;
		}
	}
}
