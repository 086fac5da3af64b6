/*
 * Sorts workshop entries by the player level that unlocks them, lowest first, before handing them
 * to the base group; levels 12, 5 and 8 come out as 5, 8, 12.
 */
using System.Collections.Generic;
using MVCS.Model;
using Solvovel.App.Components.Links.DataGroup;

namespace MVCS.View.Workshop.Widgets.WorkshopContracts
{
	public class WorkshopLockedDataGroup : DataGroup<WorkshopComponentData, WorkshopLockedItem>, IComparer<WorkshopComponentData>
	{
		public override void SetData(IList<WorkshopComponentData> data)
		{
			var filtered = data as List<WorkshopComponentData>;
			filtered.Sort(this);
			base.SetData(filtered);
		}

		public int Compare(WorkshopComponentData x, WorkshopComponentData y)
		{
			return x.AvailableFromPlayerLevel.CompareTo(y.AvailableFromPlayerLevel);
		}
	}
}
