namespace Game.Mail
{
	/// <summary>
	/// Posted when the list of Facebook friends who can be invited has been fetched again.
	/// </summary>
	public class FacebookInvitableFriendsUpdated : MailMessage
	{
		public FacebookInvitableFriendsUpdated()
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<FacebookInvitableFriendsUpdated>())
		{
		}
	}
}
