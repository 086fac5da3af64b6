namespace Game.Mail
{
	/// <summary>
	/// Posted when the player gets the reward for joining through a friend's invitation.
	/// </summary>
	public class InvitedRewardMessage : MailMessage
	{
		public InvitedRewardMessage()
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<InvitedRewardMessage>())
		{
		}
	}
}
