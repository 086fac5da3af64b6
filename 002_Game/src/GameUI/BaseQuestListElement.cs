using BattleMechs.Client.Message;
using Game.Core;
using Game.Localization;
using Game.Mail;
using Solvovel.App.Components;
using Solvovel.App.Components.Links;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
	/// <summary>
	/// A row of the quest list: the quest's name, description and progress, and its claim button,
	/// which only a finished quest has interactable. A claim finishes the quest on the server; the
	/// answer goes out as QuestFinishedMailMessage, a refusal as QuestErrorReceivedMailMessage.
	/// </summary>
	public class BaseQuestListElement : MonoBehaviour, IItemRenderer<QuestInfo>, IChangeVisible
	{
		[SerializeField]
		private Text _name;

		[SerializeField]
		private Text _description;

		[SerializeField]
		private Text _progress;

		[SerializeField]
		private Button _claimButton;

		protected QuestInfo _quest;

		protected virtual void Awake()
		{
			if (_claimButton != null)
				_claimButton.onClick.AddListener(Claim);
		}

		public void SetData(QuestInfo data)
		{
			FillQuestElementFields(data);
		}

		public void SetVisible(bool isVisible)
		{
			gameObject.SetActive(isVisible);
		}

		public virtual void FillQuestElementFields(QuestInfo info)
		{
			_quest = info;
			if (_name != null)
				_name.text = string.IsNullOrEmpty(info.nameKey) ? info.name : Localization.GetText(info.nameKey);
			if (_description != null)
				_description.text = string.IsNullOrEmpty(info.descriptionKey) ? info.description : Localization.GetText(info.descriptionKey);
			if (_progress != null)
				_progress.text = string.Format("{0}/{1}", info.current, info.target);
			if (_claimButton != null)
				_claimButton.interactable = Quests.isCompleted(info);
		}

		/// <summary>
		/// Claims the reward of the finished quest shown; an unfinished one is not sent.
		/// </summary>
		public void Claim()
		{
			if (_quest == null || !Quests.isCompleted(_quest))
				return;
			_claimButton.interactable = false;
			Quests.finish(_quest, quest => MailMessenger.AddMessageToInbox(new QuestFinishedMailMessage(quest)),
				(status, code, message) => MailMessenger.AddMessageToInbox(
					new QuestErrorReceivedMailMessage(RestClientUtils.GetFailInfo(status, code, message))));
		}
	}
}
