namespace Game.Core
{
	/// <summary>
	/// Values kept for the application's run only (not saved): what the next steps read back, such
	/// as the way the player went into matchmaking.
	/// </summary>
	public class RuntimeStorageService : Service
	{
		/// <summary>
		/// Where the player's last way into matchmaking started ("NewsSlide", ...).
		/// </summary>
		public string MatchMakingAnalyticsSource { get; set; }

		/// <summary>
		/// The battle whose post-combat screen the player bought premium on.
		/// </summary>
		public string PremiumBoughtBattleId { get; set; }
	}
}
