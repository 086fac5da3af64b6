using System.Collections.Generic;
using MVCS.Model;
using MVCS.Services;
using RSG;
using Zenject;

namespace MVCS.View.Workshop.ShardSelectionStrategies
{
	/// <summary>
	/// What the shard selection screen lists and does with a choice, by selection mode (bound under
	/// the mode's id). The screen's tabs stand for the shard types in TabShardTypes' order.
	/// </summary>
	public abstract class AbstractWorkshopShardSelectionScreenMediatorStrategy
	{
		private static readonly string[] TabShardTypes = { "MECH", "EQUIP", "MODULE" };

		[Inject] protected WorkshopShardSelectionScreenView View;
		[Inject] private WorkshopService _workshopService;

		protected IWorkshopModel Model
		{
			get { return _workshopService.Model; }
		}

		public abstract void Initialize();
		public abstract void TabSelection();
		public abstract IPromise OnChosenContract(WorkshopComponentItemForSelection selectedContract);

		protected static string GetShardTypeByTabIndex(int tabIndex)
		{
			return TabShardTypes[tabIndex];
		}

		/// <summary>
		/// The type's components the player holds shards of.
		/// </summary>
		protected List<WorkshopComponentData> GetAvailableComponents(string shardType)
		{
			return Model.GetComponentsByShardType(shardType).FindAll(x => x.AvailableAmount > 0);
		}

		/// <summary>
		/// Leaves only the type's tab usable, and selects it.
		/// </summary>
		protected void DisableTabsExceptTheOne(string shardType)
		{
			var index = System.Array.IndexOf(TabShardTypes, shardType);
			for (var i = 0; i < View.Tabs.GetTabCount(); i++)
			{
				if (i == index)
					View.Tabs.EnableTab(i);
				else
					View.Tabs.DisableTab(i);
			}
			if (index >= 0 && View.Tabs.CurrentTabIndex != index)
				View.Tabs.SelectTab(index, false);
		}
	}
}
