using BattleMechs.Client.Message;

namespace Game.Mail
{
	/// <summary>
	/// Posted when a festival shows the next rare prize won by another player.
	/// </summary>
	public class FestivalRareWinnerUpdatedMailMessage : MailMessage
	{
		public FestivalRareWinnerUpdatedMailMessage(DropItem rareDropItem)
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<FestivalRareWinnerUpdatedMailMessage>())
		{
			RareDropItem = rareDropItem;
		}

		public DropItem RareDropItem { get; private set; }
	}
}
