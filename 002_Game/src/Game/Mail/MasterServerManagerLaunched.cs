namespace Game.Mail
{
	/// <summary>
	/// Posted when the master server manager has started.
	/// </summary>
	public class MasterServerManagerLaunched : MailMessage
	{
		public MasterServerManagerLaunched()
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<MasterServerManagerLaunched>())
		{
		}
	}
}
