using Solvovel.App.Components.Links.Common;

namespace MVCS.View.Gacha.Lottery.Widgets
{
	/// <summary>
	/// A button showing an amount of a currency: the count in its value text and the currency's
	/// icon on the "#icon" node.
	/// </summary>
	public class CurrencyCountButton : ButtonLinks
	{
		public void SetCurreny(CurrencyCount currency)
		{
			Value.TrySetText(currency.Count.ToString());
			ChangeIconById.Change(currency.CurrencyType.TypeId, GetGameObject("#icon"));
		}
	}
}
