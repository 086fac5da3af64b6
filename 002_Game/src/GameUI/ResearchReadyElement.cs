/*
 * Shows a finished research that the player can collect. A click, gated by ClickDisabler, plays
 * the screen part's fade and then absorbs the research.
 */
using BattleMechs.Client.Message;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
	public class ResearchReadyElement : ResearchElement
	{
		public Image rpImage;

		public override void Fill(ResearchInfo research)
		{
			base.Fill(research);
			reward.text = research.rpReward.ToString();
		}

		public void Reset()
		{
			rpImage.color = new Color(rpImage.color.r, rpImage.color.g, rpImage.color.b, 1f);
			rpImage.rectTransform.localScale = new Vector3(1f, 1f, 1f);
			reward.color = new Color(reward.color.r, reward.color.g, reward.color.b, 1f);
		}

		public override void OnClick()
		{
			base.OnClick();
			// dataReceived is cleared so that no second collect starts before the server replies.
			if (ClickDisabler.instance.taps == 0 && ClickDisabler.instance.dataReceived)
			{
				ClickDisabler.instance.dataReceived = false;
				// The slot index is passed and the price is 0, since collecting costs nothing.
				screenPart.FadeReady((int)researchInfo.id, reward, rpImage, parent.researchId, (int)researchInfo.rpReward, 0, delegate
				{
					screenPart.OnAbsorbResearch();
				});
			}
		}
	}
}
