namespace Game.Mail
{
	/// <summary>
	/// A currency the generic currencies panel shows, and whether it offers to buy more of it.
	/// </summary>
	public class GenericCurrencySetup
	{
		public GenericCurrencySetup(Price.CurrencyType currency, bool canBuy)
		{
			Currency = currency;
			CanBuy = canBuy;
		}

		public Price.CurrencyType Currency { get; private set; }

		public bool CanBuy { get; private set; }
	}
}
