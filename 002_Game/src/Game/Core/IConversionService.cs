using RSG;

namespace Game.Core
{
	/// <summary>
	/// Converts module charges into hard currency at the server's prices.
	/// </summary>
	public interface IConversionService
	{
		CurrencyCount GetPrice(int count);
		IPromise RefreshModuleChargePrices();
		IPromise ConvertModuleCharge(long amount, string reason, string source);
	}
}
