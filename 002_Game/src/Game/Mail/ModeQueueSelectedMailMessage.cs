using MVCS.Services.Modes;

namespace Game.Mail
{
	/// <summary>
	/// Posted when the player selects a mode queue; Queue may be null.
	/// </summary>
	public class ModeQueueSelectedMailMessage : MailMessage
	{
		public ModeQueueSelectedMailMessage(QueueModel queue)
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<ModeQueueSelectedMailMessage>())
		{
			Queue = queue;
		}

		public QueueModel Queue { get; private set; }
	}
}
