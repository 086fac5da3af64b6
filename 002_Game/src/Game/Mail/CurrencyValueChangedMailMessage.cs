using GameUI;

namespace Game.Mail
{
	/// <summary>
	/// Posted when a balance shown in the top line changes, with the old and the new value.
	/// </summary>
	public class CurrencyValueChangedMailMessage : MailMessage
	{
		public CurrencyValueChangedMailMessage(CurrencyAnimator.Type currency, long oldValue, long newValue)
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<CurrencyValueChangedMailMessage>())
		{
			Currency = currency;
			OldValue = oldValue;
			NewValue = newValue;
		}

		public CurrencyAnimator.Type Currency { get; private set; }
		public long OldValue { get; private set; }
		public long NewValue { get; private set; }
	}
}
