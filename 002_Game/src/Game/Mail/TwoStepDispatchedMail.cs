namespace Game.Mail
{
	/// <summary>
	/// Mail handled in two steps: a subscriber marks it processed while it works on it, so queued
	/// delivery skips it, and marks it read when done. Unmarking lets it be delivered again.
	/// </summary>
	public abstract class TwoStepDispatchedMail : MailMessage
	{
		private bool _isProcessed;

		protected TwoStepDispatchedMail(StorageType storage, string id)
			: base(storage, id)
		{
		}

		public void OnMarkIsProcessed(bool isProcessed)
		{
			_isProcessed = isProcessed;
		}

		public override bool IsProcessed()
		{
			return _isProcessed;
		}
	}
}
