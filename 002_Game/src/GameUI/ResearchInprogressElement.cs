/*
 * Shows a research that is running. Fill turns the millisecond durations into seconds, and Update
 * counts down each frame, advances the progress bar and refreshes the lab once the time runs out.
 */
using BattleMechs.Client.Message;
using Game.Localization;
using UnityEngine;

namespace GameUI
{
	public class ResearchInprogressElement : ResearchElement
	{
		private float timeLeft;

		private float timeAll;

		private bool isTicking;

		private const string _loadTag = "waiting...";

		public override void Fill(ResearchInfo research)
		{
			base.Fill(research);
			reward.text = research.rpReward.ToString();
			boostPrice.text = research.boostPriceSoft.ToString();
			isTicking = true;
			timeAll = research.duration / 1000f;
			timeLeft = research.remainingTime / 1000f;
		}

		public override void OnClick()
		{
		}

		private void Update()
		{
			if (isTicking)
			{
				timeLeft -= Time.deltaTime;
				// isTicking is cleared on expiry, so the lab refresh is requested only once.
				if (timeLeft <= 0f)
				{
					timeStatus.text = Localization.GetText(_loadTag);
					screenPart.RefreshLabState();
					isTicking = false;
					return;
				}
				// With a duration of 60 s and 15 s left, the fill is 1 - 15/60 = 0.75.
				progressBar.fillAmount = 1f - timeLeft / timeAll;
				timeStatus.text = UIUtils.GetStringForSeconds(timeLeft);
			}
		}
	}
}
