/*
 * Shows a locked research slot with its 1-based slot number and, when one is set, the player level
 * needed to unlock it.
 */
using BattleMechs.Client.Message;
using Game.Localization;
using UnityEngine.UI;

namespace GameUI
{
	public class ResearchLockedElement : ResearchElement
	{
		public Text lockedLevel;

		public Text slotNumber;

		public override void Fill(ResearchInfo research)
		{
			base.Fill(research);
			if (levelAvailable != -1)
			{
				lockedLevel.text = Localization.GetText("workshop.level.need", true);
				// The localized text carries a "{0}" placeholder that is replaced with
				// levelAvailable.
				lockedLevel.text = lockedLevel.text.Replace("{0}", levelAvailable.ToString());
			}
			// researchId 0 is shown as slot 1.
			slotNumber.text = (parent.researchId + 1).ToString();
		}

		public override void OnClick()
		{
			base.OnClick();
		}
	}
}
