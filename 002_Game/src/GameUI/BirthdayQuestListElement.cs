/*
 * Quest list row for the birthday festival. It adds a progress label and slider and, for
 * unfinished quests, a language-dependent details button that tracks the click and opens the
 * festival's social link.
 */
using BattleMechs.Client.Message;
using UnityEngine;
using UnityEngine.UI;
using Extensions;
using Game.Core;
using Game.Localization;

namespace GameUI
{
	public class BirthdayQuestListElement : BaseQuestListElement
	{
		private const string AnalyticsTag = "quests";

		[SerializeField]
		private Button _detailsFacebookButton;

		[SerializeField]
		private Button _detailsVkButton;

		[SerializeField]
		private Button _detailsLineButton;
		[SerializeField]
		private Text _progressLbl;

		[SerializeField]
		private Slider _progress;

		public BirthdayQuestListElement()
		{
		}

		public void ClickOnDetails()
		{
			AnalyticsUtils.TrackFestivalSocialClick(AnalyticsTag);
	        string link = MenuContext.FestivalManager.GetSocialLink();
			Application.OpenURL(link);
		}

		public override void FillQuestElementFields(QuestInfo info)
		{
			base.FillQuestElementFields(info);
			// The details button is turned on only while progress is below target. "ru" and "ja"
			// each get their own button, and every other language gets the default one.
			if (info.current < info.target)
			{
                switch (Localization.language)
                {
                    case "ru":
                        _detailsVkButton.gameObject.SetActive(true);
				break;
                    case "ja":
                        _detailsLineButton.gameObject.SetActive(true);
				break;
                    default:
                        _detailsFacebookButton.gameObject.SetActive(true);
				break;
			}
			}
			// Progress is shown with a backslash between the values, so current 3 and target 5
			// give "3\5".
			_progressLbl.text = string.Format("{0}\\{1}", info.current, info.target);
			_progress.maxValue = info.target;
			_progress.value = info.current;
		}
	}
}
