namespace Solvovel.App.Components.DataGroup
{
	/// <summary>
	/// A data group widget for long lists. Every element gets its item here, as in
	/// DataGroupWidget: there is no layout that would tell which items are out of view.
	/// </summary>
	public class DynamicDataGroupWidget<TData, TItem> : DataGroupWidget<TData, TItem>
		where TItem : Widgets.BaseWidget, IItemRenderer<TData>
	{
	}
}
