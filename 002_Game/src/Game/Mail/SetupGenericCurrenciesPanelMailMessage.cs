namespace Game.Mail
{
	/// <summary>
	/// Asks the generic currencies panel to show or hide, with the currencies it should offer.
	/// </summary>
	public class SetupGenericCurrenciesPanelMailMessage : MailMessage
	{
		public SetupGenericCurrenciesPanelMailMessage(bool isVisible, params GenericCurrencySetup[] currencies)
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<SetupGenericCurrenciesPanelMailMessage>())
		{
			IsVisible = isVisible;
			Currencies = currencies;
		}

		public bool IsVisible { get; private set; }
		public GenericCurrencySetup[] Currencies { get; private set; }
	}
}
