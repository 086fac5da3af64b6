namespace Game.Mail
{
	/// <summary>
	/// Posted for each level-up reward of a league that is offered to the player.
	/// </summary>
	public class LeagueLevelUpRewardMessage : MailMessage
	{
		public LeagueLevelUpRewardMessage(LeagueManager.LeagueType leagueType)
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<LeagueLevelUpRewardMessage>())
		{
			LeagueType = leagueType;
		}

		public LeagueManager.LeagueType LeagueType { get; private set; }
	}
}
