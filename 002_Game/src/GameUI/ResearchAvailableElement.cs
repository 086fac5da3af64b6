/*
 * Drives the laboratory slot that offers a new research, or the bonus premium offer when no
 * research is passed. Fill selects which of the two is shown and starts a countdown to the next
 * day from laboratory state. On click, it starts either the soft-price research or the premium
 * fade-and-add flow, gated by ClickDisabler. Update runs the countdown for premium slots and asks
 * the screen part for a refresh once the countdown runs out.
 */
using BattleMechs.Client.Message;
using Game.Localization;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
	public class ResearchAvailableElement : ResearchElement
	{
		/// <summary>
		/// Set when Fill receives null; it stops OnClick from starting anything.
		/// </summary>
		private bool isMax;

		public GameObject boost;

		public GameObject maxBoost;

		public Image rpImage;

		public GameObject animation;

		public GameObject freeText;

		public GameObject hint;

		private float timeLeft;

		private float timeAll;

		private bool isTicking;

		public override void Fill(ResearchInfo research)
		{
			base.Fill(research);
			// A null research means the slot shows the first premium reward and hard price taken
			// from the laboratory state, with the free text shown and the boost hidden.
			if (research == null)
			{
				isMax = true;
				maxBoost.SetActive(true);
				reward.text = Game.Core.MenuContext.LaboratoryService.laboratoryState.firstPremiumRpReward.ToString();
				startPrice.text = Game.Core.MenuContext.LaboratoryService.laboratoryState.firstPremiumHardPrice.ToString();
				isTicking = true;
				// The server time is in milliseconds, so 90000 becomes 90 seconds.
				timeLeft = Game.Core.MenuContext.LaboratoryService.laboratoryState.toNextDay / 1000f;
				animation.SetActive(false);
				freeText.SetActive(true);
				boost.SetActive(false);
			}
			else
			{
				isMax = false;
				isTicking = true;
				timeLeft = Game.Core.MenuContext.LaboratoryService.laboratoryState.toNextDay / 1000f;
				if (animation != null)
				{
					animation.SetActive(true);
				}
				if (maxBoost != null)
				{
					maxBoost.SetActive(false);
				}
				if (boost != null)
				{
					boost.SetActive(true);
				}
				if (reward != null)
				{
					reward.text = research.rpReward.ToString();
				}
				// Non-premium slots show the soft price. Premium slots show the hard price, and a
				// hard price of 0 swaps the boost marker for the free text.
				if (!isPremium && startPrice != null)
				{
					startPrice.text = research.softPrice.ToString();
				}
				else if (startPrice != null)
				{
					startPrice.text = research.hardPrice.ToString();
					freeText.SetActive(research.hardPrice == 0);
					boost.SetActive(research.hardPrice != 0);
				}
			}
		}

		/// <summary>
		/// Restores full alpha and unit scale on the RP icon and reward text, which the fade flow
		/// hands to the screen part.
		/// </summary>
		public void Reset()
		{
			rpImage.color = new Color(rpImage.color.r, rpImage.color.g, rpImage.color.b, 1f);
			rpImage.rectTransform.localScale = new Vector3(1f, 1f, 1f);
			reward.color = new Color(reward.color.r, reward.color.g, reward.color.b, 1f);
		}

		public override void OnClick()
		{
			base.OnClick();
			// A click proceeds only when no taps are pending and the previous server reply has
			// arrived.
			if (!isMax && ClickDisabler.instance.taps == 0 && ClickDisabler.instance.dataReceived)
			{
				if (!isPremium)
				{
					screenPart.OnAddSimple(researchInfo, parent.researchId, (int)researchInfo.softPrice, 0, 0);
					return;
				}
				// Clearing dataReceived blocks further premium clicks until it is set true again.
				ClickDisabler.instance.dataReceived = false;
				screenPart.FadeReady((int)researchInfo.id, reward, rpImage, -1, (int)researchInfo.rpReward, (int)researchInfo.hardPrice, delegate
				{
					// The reward is passed as a negative amount to OnAddPremium.
					screenPart.OnAddPremium(researchInfo, 0, (int)researchInfo.hardPrice, -(int)researchInfo.rpReward);
				});
			}
		}

		private void ParseTime()
		{
			if (timeStatus != null)
			{
				// A timeLeft of 3725 gives 1 hour, 2 minutes and 5 seconds. Hours and minutes are
				// shown when hours is above zero, minutes and seconds when at least one minute is
				// left, and seconds alone otherwise.
				int hours = (int)(timeLeft / 3600f);
				int minutes = (int)(timeLeft / 60f % 60f);
				int seconds = (int)(timeLeft % 60f);
				timeStatus.text = Localization.GetText("workshop.optimal.trade") + "\n ";
				if (hours > 0)
				{
					timeStatus.text += string.Format("{0} {1} {2} {3}", hours, Localization.GetText("hours"), minutes, Localization.GetText("minutes"));
				}
				else if (minutes >= 1)
				{
					timeStatus.text += string.Format("{0} {1} {2} {3}", minutes, Localization.GetText("minutes"), seconds, Localization.GetText("seconds"));
				}
				else
				{
					timeStatus.text += string.Format("{0} {1}", seconds, Localization.GetText("seconds"));
				}
			}
		}

		private void Update()
		{
			if (isPremium && isTicking)
			{
				timeLeft -= Time.deltaTime;
				// When the day's countdown passes zero, the screen part reloads the laboratory
				// state.
				if (timeLeft < 0f)
				{
					screenPart.RefreshLabState();
				}
				ParseTime();
			}
		}
	}
}
