using BattleMechs.Client.Message;
using UnityEngine;

namespace GameUI
{
	/// <summary>
	/// One laboratory slot (researchId: its index) showing one of its state elements: locked past
	/// the open slots, a research there (ready when done, the first unfinished one in progress, the
	/// later ones waiting), the research that can start in the first free slot, or open.
	/// </summary>
	public class CommonResearchElement : MonoBehaviour
	{
		public int researchId;

		public ResearchLockedElement locked;

		public ResearchOpenElement open;

		public ResearchAvailableElement available;

		public ResearchInprogressElement inProgress;

		public ResearchReadyElement ready;

		public ResearchWaitingElement waiting;

		public void Fill(LaboratoryMessage lab)
		{
			var researches = lab.researches;
			int count = researches != null ? researches.Count : 0;
			if (researchId >= lab.slotsCount)
			{
				if (lab.slotsLevels != null && researchId < lab.slotsLevels.Count)
					locked.levelAvailable = lab.slotsLevels[researchId];
				Show(locked, null);
			}
			else if (researchId < count)
			{
				var research = researches[researchId];
				if (research.done)
					Show(ready, research);
				else if (researches.FindIndex(r => !r.done) == researchId)
					Show(inProgress, research);
				else
					Show(waiting, research);
			}
			else if (researchId == count)
			{
				Show(available, lab.availableSimpleResearch);
			}
			else
			{
				Show(open, null);
			}
		}

		private void Show(ResearchElement element, ResearchInfo research)
		{
			foreach (var state in new ResearchElement[] { locked, open, available, inProgress, ready, waiting })
			{
				if (state != null && state != element)
					state.gameObject.SetActive(false);
			}
			element.parent = this;
			element.gameObject.SetActive(true);
			element.Fill(research);
		}
	}
}
