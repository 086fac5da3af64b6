using BattleMechs.Client.Api.V1.Leagues;

namespace Game.Mail
{
	/// <summary>
	/// Posted when a league reward has been registered as received.
	/// </summary>
	public class LeagueRewardReceivedMessage : MailMessage
	{
		public LeagueRewardReceivedMessage(LeagueManager.LeagueType leagueType, LeagueRewardsResponseEntry reward)
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<LeagueRewardReceivedMessage>())
		{
			LeagueType = leagueType;
			Reward = reward;
		}

		public LeagueManager.LeagueType LeagueType { get; private set; }
		public LeagueRewardsResponseEntry Reward { get; private set; }
	}
}
