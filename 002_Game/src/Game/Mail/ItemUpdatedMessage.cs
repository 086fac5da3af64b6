namespace Game.Mail
{
	/// <summary>
	/// Posted when an item (robot, equipment, module) has changed, for example after an upgrade;
	/// Item is the item as it is now.
	/// </summary>
	public class ItemUpdatedMessage : MailMessage
	{
		public ItemUpdatedMessage(IUpgradableItem item)
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<ItemUpdatedMessage>())
		{
			Item = item;
		}

		public IUpgradableItem Item { get; private set; }

		public static void Send(IUpgradableItem item)
		{
			MailMessenger.AddMessageToInbox(new ItemUpdatedMessage(item));
		}
	}
}
