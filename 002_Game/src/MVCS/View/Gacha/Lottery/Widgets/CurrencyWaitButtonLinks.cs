using Solvovel.App.Components.Links.Common;

namespace MVCS.View.Gacha.Lottery.Widgets
{
	/// <summary>
	/// A wait button with a price on it ("#price").
	/// </summary>
	public class CurrencyWaitButtonLinks : WaitButtonLinks
	{
		public CurrencyItemRenderer CurrencyView => RequireLinks<CurrencyItemRenderer>("#price");
	}
}
