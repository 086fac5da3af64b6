/*
 * Shows a queued research with its reward, its boost price and a localized waiting message.
 */
using BattleMechs.Client.Message;
using Game.Localization;
using UnityEngine;

namespace GameUI
{
	public class ResearchWaitingElement : ResearchElement
	{
		private float timeLeft;

		private float timeAll;

		public override void Fill(ResearchInfo research)
		{
			base.Fill(research);
			reward.text = research.rpReward.ToString();
			boostPrice.text = research.boostPriceSoft.ToString();
			if (timeStatus != null)
			{
				timeStatus.text = Localization.GetText("workshop.research.wait");
			}
		}

		/// <summary>
		/// Taps are ignored and are not reported to ClickDisabler.
		/// </summary>
		public override void OnClick()
		{
		}
	}
}
