using Game.Mail;

namespace Game.Core
{
	/// <summary>
	/// Posted when the connection to the hangar server has been lost.
	/// </summary>
	public class HangarClientConnectionLost : MailMessage
	{
		public HangarClientConnectionLost()
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<HangarClientConnectionLost>())
		{
		}
	}
}
