/*
 * Popup for the end of a festival that shows the compensation amount from an internal mail
 * message. Create sets the mode and message before the popup is shown. READY mode shows the claim
 * button and DELAYED mode shows the OK button. Claiming requests the compensation under a loading
 * splash, keyed by the festival end timestamp. On success it marks the mail read and opens a
 * history popup with the received items.
 */
using UnityEngine;
using UnityEngine.UI;
using BattleMechs.Client.Message;
using BattleMechs.Client;
using Game.Mail;
using Game.Localization;
using Game.Core;

namespace GameUI
{
	public class FestivalEndPopup : Window
	{
		private const string CompensationDescTag = "events/lunar/compensation_text";

		private const string DelayedCompensationDescTag = "events/lunar/finish_text";

		[SerializeField]
		private Text Description;
		[SerializeField]
		private Text Count;
		[SerializeField]
		private Button GetBtn;
		[SerializeField]
		private Button OkBtn;

		private FestivalEndPopup.Mode _mode;

		private InternalMailMessage _message;

		private Holder _holder;

		public FestivalEndPopup()
		{
		}

		public static FestivalEndPopup Create(FestivalEndPopup.Mode mode, InternalMailMessage message)
		{
			FestivalEndPopup popup = UIUtils.InstantinateElement("UI/Popups/FestivalEndPopup").GetComponent<FestivalEndPopup>();
			popup._mode = mode;
			popup._message = message;
			return popup;
		}

		public override void OnShow()
		{
			base.OnShow();
			if (_message != null)
			{
				Count.text = _message.LunarCoins.ToString();
			}
			switch (_mode)
			{
				case Mode.READY:
					GetBtn.gameObject.SetActive(true);
					Description.text = Localization.GetText(CompensationDescTag, false);
					break;
				case Mode.DELAYED:
					OkBtn.gameObject.SetActive(true);
					Description.text = Localization.GetText(DelayedCompensationDescTag, false);
					break;
			}
		}

		public void OnOkClick()
		{
			if (_message != null)
			{
				MailMessenger.MarkMessageAsRead(_message);
			}
			Close();
		}

		public void OnGetClick()
		{
			if (_message != null)
			{
				MenuContext.CoreGameUI.ShowLoadingSplash(true);
				// The returned holder is kept so that OnHide can release a request that is still
				// pending when the popup closes.
				_holder = MenuContext.FestivalManager.FetchFestivalEndCompensasion(_message.FestivalEndTimestamp, delegate(AllRewardMessage history)
				{
					MailMessenger.MarkMessageAsRead(_message);
					MenuContext.CoreGameUI.HideLoadingSplash();
					Holder.SafeRelease(ref _holder);
					FestivalHistoryPopup.CreateCompensation(history.items, true);
					Close();
				}, delegate(int status, ResponseError code, ErrorMessage mes)
				{
					Holder.SafeRelease(ref _holder);
					// On failure the mail is only flagged as not processed; it is not marked read.
					_message.OnMarkIsProcessed(false);
					MenuContext.CoreGameUI.HideLoadingSplash();
					Close();
				});
			}
			else
			{
				Close();
			}
		}

		public override void OnHide()
		{
			Holder.SafeRelease(ref _holder);
			if (_message != null)
			{
				// Every hide clears the message's processed flag, whether or not the mail was
				// read.
				_message.OnMarkIsProcessed(false);
			}
			base.OnHide();
		}

		public enum Mode
		{
			READY,
			DELAYED
		}
	}
}
