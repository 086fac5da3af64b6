/*
 * Before display, marks at most one slot as the tutorial target: the first slot in Retry state,
 * or, if there is none, the first Empty slot.
 */
using System.Collections.Generic;
using Solvovel.App.Components.Links.DataGroup;
using MVCS.Model;

namespace MVCS.View.Workshop.Widgets
{
	public class WorkShopSlotDataGroup : DataGroup<WorkshopSlotData, WorkShopSlotItem>
	{
		public override void SetData(IList<WorkshopSlotData> data)
		{
			InjectTutorial(data);
		    base.SetData(data);
		}

		public void SetLoading(int slotIndex)
		{
			Items[slotIndex].SetLoading();
		}

		private void InjectTutorial(IList<WorkshopSlotData> data)
		{
			if (!TryInjectTutorialForState(WorkshopSlotData.SlotState.Retry, data))
			{
				TryInjectTutorialForState(WorkshopSlotData.SlotState.Empty, data);
			}
		}

		private bool TryInjectTutorialForState(WorkshopSlotData.SlotState state, IList<WorkshopSlotData> data)
		{
			var isTutorialTargetWasSet = false;
			for (int i = 0; i < data.Count; i++)
			{
				var element = data[i];
				// Each pass clears the flag on every slot, so a failed Retry pass leaves nothing
				// set before the Empty pass; states Empty, Retry, Empty flag index 1 only.
				element.SupportTutorialTarget = false;
				if (!isTutorialTargetWasSet)
				{
					var currentState = data[i].GetSlotState();
					var isTutorialTarget = currentState == state;
					element.SupportTutorialTarget = isTutorialTargetWasSet = isTutorialTarget;
				}
			}
			return isTutorialTargetWasSet;
		}
	}
}
