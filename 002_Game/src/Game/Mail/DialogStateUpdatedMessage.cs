using GameUI;

namespace Game.Mail
{
	/// <summary>
	/// Posted when a dialog is created, shown or destroyed.
	/// </summary>
	public class DialogStateUpdatedMessage : MailMessage
	{
		public enum DialogState
		{
			CREATED,
			SHOWN,
			DESTROYED
		}

		public DialogStateUpdatedMessage(DialogBehaviour updatedDialog, DialogState state)
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<DialogStateUpdatedMessage>())
		{
			UpdatedDialog = updatedDialog;
			State = state;
		}

		public DialogBehaviour UpdatedDialog { get; private set; }
		public DialogState State { get; private set; }
	}
}
