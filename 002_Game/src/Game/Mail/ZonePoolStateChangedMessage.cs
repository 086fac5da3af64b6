namespace Game.Mail
{
	/// <summary>
	/// Posted when the state of a capture zone's pool changes, with the zone's controller.
	/// </summary>
	public class ZonePoolStateChangedMessage : MailMessage
	{
		public ZonePoolStateChangedMessage(ICaptureZoneController zoneController)
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<ZonePoolStateChangedMessage>())
		{
			ZoneController = zoneController;
		}

		public ICaptureZoneController ZoneController { get; private set; }
	}
}
