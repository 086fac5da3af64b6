using BattleMechs.Client.Message;

namespace Game.Mail
{
	/// <summary>
	/// Posted when the player has sold an item; type says which kind.
	/// </summary>
	public class ItemSoldMessage : MailMessage
	{
		public ItemSoldMessage(UpgradeType type)
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<ItemSoldMessage>())
		{
			this.type = type;
		}

		public UpgradeType type { get; private set; }
	}
}
