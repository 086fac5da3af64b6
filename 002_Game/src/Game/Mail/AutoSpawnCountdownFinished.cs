namespace Game.Mail
{
	/// <summary>
	/// Posted when the respawn countdown ends, with the index of the robot to spawn.
	/// </summary>
	public class AutoSpawnCountdownFinished : MailMessage
	{
		public AutoSpawnCountdownFinished(int mechIndex)
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<AutoSpawnCountdownFinished>())
		{
			MechIndex = mechIndex;
		}

		public int MechIndex { get; private set; }
	}
}
