namespace Game.Mail
{
	/// <summary>
	/// A reward for a friend the player invited. It is kept until read, and marked processed
	/// while its popup gathers the rewards that arrived in the same frame.
	/// </summary>
	public class InviterRewardMailMessage : TwoStepDispatchedMail
	{
		public InviterRewardMailMessage()
			: base(StorageType.LONGTERM_NOTIFICATION, GenMessageId<InviterRewardMailMessage>())
		{
		}
	}
}
