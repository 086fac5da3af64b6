using System.Collections.Generic;

namespace Game.Inbox
{
	/// <summary>
	/// The records that one fetch or merge changed, each with what happened to it.
	/// </summary>
	public class Diff : Dictionary<IInboxRecord, RecordStatus>
	{
	}
}
