/*
 * Shows an empty, open slot and its 1-based number; a researchId of 0 is shown as "1".
 */
using BattleMechs.Client.Message;
using UnityEngine.UI;

namespace GameUI
{
	public class ResearchOpenElement : ResearchElement
	{
		public Text slotNumber;

		public override void Fill(ResearchInfo research)
		{
			base.Fill(research);
			slotNumber.text = (parent.researchId + 1).ToString();
		}

		public override void OnClick()
		{
			base.OnClick();
		}
	}
}
