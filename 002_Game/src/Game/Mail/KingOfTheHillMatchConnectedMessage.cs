namespace Game.Mail
{
	/// <summary>
	/// Posted when the player has connected to a King of the Hill match.
	/// </summary>
	public class KingOfTheHillMatchConnectedMessage : MailMessage
	{
		public KingOfTheHillMatchConnectedMessage()
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<KingOfTheHillMatchConnectedMessage>())
		{
		}
	}
}
