namespace Game.Inbox
{
	/// <summary>
	/// What happened to an inbox record in one update of the collection.
	/// </summary>
	public enum RecordStatus
	{
		Added,
		Changed,
		Removed
	}
}
