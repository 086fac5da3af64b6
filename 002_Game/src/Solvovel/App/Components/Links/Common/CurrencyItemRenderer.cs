namespace Solvovel.App.Components.Links.Common
{
	/// <summary>
	/// Shows an amount of a currency: the count in the value text and the currency's icon on the
	/// "#icon" node.
	/// </summary>
	public class CurrencyItemRenderer : TextLinks, IItemRenderer<CurrencyCount>
	{
		/// <summary>
		/// Turns the count into its text; unset, the count is printed as it is.
		/// </summary>
		public System.Func<long, string> Format;

		public void SetData(CurrencyCount data)
		{
			Value.TrySetText(Format != null ? Format(data.Count) : data.Count.ToString());
			ChangeIconById.Change(data.CurrencyType.TypeId, GetGameObject("#icon"));
		}

		/// <summary>
		/// Shows the amount, or hides the renderer.
		/// </summary>
		public void ActivateState(bool isActive, CurrencyCount data)
		{
			SetVisible(isActive);
			if (isActive)
				SetData(data);
		}
	}
}
