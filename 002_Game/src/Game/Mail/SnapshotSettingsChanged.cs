using Game.Snapshot;

namespace Game.Mail
{
	/// <summary>
	/// Posted when the settings of a battle snapshot view have changed.
	/// </summary>
	public class SnapshotSettingsChanged : MailMessage
	{
		public SnapshotSettingsChanged(SnapshotSettings settings)
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<SnapshotSettingsChanged>())
		{
			Settings = settings;
		}

		public SnapshotSettings Settings { get; private set; }
	}
}
