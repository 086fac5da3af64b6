namespace Game.Inbox
{
	/// <summary>
	/// A game object made from an inbox record; it is told each time its record is replaced.
	/// </summary>
	public abstract class InboxObject
	{
		private IInboxRecord _inboxRecord;

		public IInboxRecord InboxRecord
		{
			get { return _inboxRecord; }
			set
			{
				_inboxRecord = value;
				OnInboxRecordChanged();
			}
		}

		protected abstract void OnInboxRecordChanged();
	}
}
