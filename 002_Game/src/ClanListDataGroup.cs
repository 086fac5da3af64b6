using Solvovel.App.Components;
using Solvovel.App.Components.Links;
using Solvovel.App.Components.Links.DataGroup;

/// <summary>
/// A scrolled list of clan rows; each "#item" copy draws its row through its ClanListElementBase.
/// </summary>
public class ClanListDataGroup : DynamicDataGroup<ClanListElementData, ClanListDataGroup.Row>
{
	/// <summary>
	/// One row of the list: hands the row's data to the row component of its object.
	/// </summary>
	public class Row : LinkNode, IItemRenderer<ClanListElementData>
	{
		public void SetData(ClanListElementData data)
		{
			RequireComponent<ClanListElementBase>(string.Empty).Replicate(data);
		}
	}
}
