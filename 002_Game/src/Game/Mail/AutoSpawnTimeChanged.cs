namespace Game.Mail
{
	/// <summary>
	/// Posted when the respawn deadline or the robot to spawn changes. MechIndex is -1 and
	/// AutospawnAt -1 while no countdown runs.
	/// </summary>
	public class AutoSpawnTimeChanged : MailMessage
	{
		public AutoSpawnTimeChanged(int mechIndex, long autospawnAt)
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<AutoSpawnTimeChanged>())
		{
			MechIndex = mechIndex;
			AutospawnAt = autospawnAt;
		}

		public int MechIndex { get; private set; }
		public long AutospawnAt { get; private set; }
	}
}
