namespace Game.Mail
{
	/// <summary>
	/// Posted when the permissions granted to the game on Facebook have been read again.
	/// </summary>
	public class FacebookPermissionsUpdated : MailMessage
	{
		public FacebookPermissionsUpdated()
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<FacebookPermissionsUpdated>())
		{
		}
	}
}
