namespace Game.Mail
{
	/// <summary>
	/// Posted when the player's social friends have been synchronised with the server.
	/// </summary>
	public class FriendsSyncedMailMessage : MailMessage
	{
		public FriendsSyncedMailMessage()
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<FriendsSyncedMailMessage>())
		{
		}
	}
}
