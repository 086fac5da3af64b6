namespace Game.Mail
{
	/// <summary>
	/// Posted when the season reward of a league has been claimed.
	/// </summary>
	public class LeagueSeasonRewardMessage : MailMessage
	{
		public LeagueSeasonRewardMessage(LeagueManager.LeagueType leagueType)
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<LeagueSeasonRewardMessage>())
		{
			LeagueType = leagueType;
		}

		public LeagueManager.LeagueType LeagueType { get; private set; }
	}
}
