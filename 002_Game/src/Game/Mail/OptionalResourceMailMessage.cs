using System.Collections.Generic;

namespace Game.Mail
{
	/// <summary>
	/// Asks the resource panel to show the indicators of these currencies besides the usual ones.
	/// </summary>
	public class OptionalResourceMailMessage : MailMessage
	{
		public OptionalResourceMailMessage(IEnumerable<Price.CurrencyType> currencies)
			: base(StorageType.IMMEDIATE_NOTIFICATION, GenMessageId<OptionalResourceMailMessage>())
		{
			Currencies = new List<Price.CurrencyType>(currencies);
		}

		public OptionalResourceMailMessage(Price.CurrencyType currency)
			: this(new[] { currency })
		{
		}

		public List<Price.CurrencyType> Currencies { get; private set; }
	}
}
