using System.Linq;
using Game.Mail;

namespace Game.Core
{
	/// <summary>
	/// The shards a price asks for: its currencies other than the named ones (as the shop's
	/// ShardsGarageBlockPanel counts them).
	/// </summary>
	public static class PriceShardsExtensions
	{
		private static readonly Price.CurrencyType[] NamedCurrencies =
		{
			Price.CurrencyType.UNDEFINED, Price.CurrencyType.SOFT, Price.CurrencyType.HARD, Price.CurrencyType.WP,
			Price.CurrencyType.INFLUENCE, Price.CurrencyType.MODULE_CHARGE, Price.CurrencyType.JULY4_TOKEN
		};

		public static bool HasShards(this Price price)
		{
			return price != null && price.Money.Keys.Any(x => !NamedCurrencies.Contains(x));
		}

		/// <summary>
		/// Asks the resource panel to show the shards the price of the item (typeId) asks for; none
		/// leaves it with the usual currencies.
		/// </summary>
		public static void SendOptionalResourceMailMessage(this Price price, string typeId)
		{
			MailMessenger.AddMessageToInbox(new OptionalResourceMailMessage(price.Money.Keys.Where(x => !NamedCurrencies.Contains(x))));
		}
	}
}
