using System;
using Game.Core;
using Game.Localization;
using Game.Mail;

namespace GameUI
{
	/// <summary>
	/// While started, answers a lost hangar connection with the rejoin popup: rejoining reloads the
	/// squad or duel (Rejoin) and closes the popup; Cancel, or a failed rejoin, tells OnCancel.
	/// </summary>
	public abstract class ConnectionLostResolver : IMailSubscriber<HangarClientConnectionLost>
	{
		private const string TryToReconnect = "squad/rejoin_after_disconnect";
		private const string TryToReconnectButton = "squad/rejoin_after_disconnect_button";

		private UniversalPopup _popup;
		private Holder _rejoin;

		public event Action OnCancel;

		public void Start()
		{
			MailMessenger.Subscribe<HangarClientConnectionLost>(this);
		}

		public void Stop()
		{
			MailMessenger.Unsubscribe<HangarClientConnectionLost>(this);
			Holder.SafeRelease(ref _rejoin);
			ClosePopup();
		}

		public void MailReceived(HangarClientConnectionLost message)
		{
			if (_popup != null)
				return;
			_popup = UniversalPopup.Create(new UniversalPopupParameters
			{
				CaptionText = string.Empty,
				MainText = Localization.GetText(TryToReconnect),
				HideButton = false,
				HideAfterAnyButtonClick = false,
				DialogType = UniversalPopupParameters.PopupType.DialogWithUnclickableBg,
				Buttons = new[]
				{
					new ButtonForPopupParameters
					{
						Text = Localization.GetText("Cancel"),
						PropagateBehaviorOnHideClick = true,
						OnClick = Cancel,
						Sound = UISounds.Cancel
					},
					new ButtonForPopupParameters
					{
						Text = Localization.GetText(TryToReconnectButton),
						Decision = ButtonDecisionColor.Good,
						OnClick = () =>
						{
							Holder.SafeRelease(ref _rejoin);
							_rejoin = Rejoin(ClosePopup, Cancel);
						},
						Sound = UISounds.Click
					}
				}
			}, null);
		}

		/// <summary>
		/// Reloads what the screen shows from the server.
		/// </summary>
		protected abstract Holder Rejoin(Action onSuccess, Action onFail);

		private void Cancel()
		{
			ClosePopup();
			if (OnCancel != null)
				OnCancel();
		}

		private void ClosePopup()
		{
			if (_popup != null)
			{
				_popup.Close();
				_popup = null;
			}
		}
	}
}
