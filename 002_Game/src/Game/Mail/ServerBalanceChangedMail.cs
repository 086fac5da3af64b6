namespace Game.Mail
{
	/// <summary>
	/// Posted each time the server balance has been loaded again. Immediate, so one instance can be
	/// posted again and again.
	/// </summary>
	public class ServerBalanceChangedMail : MailMessage
	{
		public ServerBalanceChangedMail()
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<ServerBalanceChangedMail>())
		{
		}
	}
}
