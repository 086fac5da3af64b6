/*
 * Shows the Helpshift notification count as a badge that hides itself at zero. Awake sets the
 * initial count from the service. Mail messages update it: ReceivedAnswer takes the count from the
 * message data, and SessionEnded queries the service again.
 */
using Game.Mail;
using UnityEngine;
using UnityEngine.UI;

namespace UI.Utils
{
	public class HelpshiftBadge : MonoBehaviour, IMailSubscriber<HelpshiftStatusMailMessage>
	{
		[SerializeField]
		private Text _counterText;

		private int Count
		{
			set
			{
				// Zero hides the whole badge. Any other value, including a negative one, is shown
				// as text.
				if (value == 0)
				{
					gameObject.SetActive(false);
					return;
				}
				gameObject.SetActive(true);
				_counterText.text = value.ToString();
			}
		}

		private void Awake()
		{
			// The subscription is made before the availability check, so it stays in place even
			// when the badge is hidden. OnDestroy removes it.
			MailMessenger.Subscribe(this);
			if (!Game.Core.HelpshiftService.IsAvailable())
			{
				gameObject.SetActive(false);
				return;
			}
			Count = Game.Core.MenuContext.HelpshiftService.GetNotificationCount(true);
		}

		private void OnDestroy()
		{
			MailMessenger.Unsubscribe(this);
		}

		public void MailReceived(HelpshiftStatusMailMessage message)
		{
			switch (message.Status)
			{
				case HelpshiftStatusMailMessage.HelpshiftStatus.ReceivedAnswer:
					int count;
					// A failed parse leaves count at 0, which hides the badge.
					int.TryParse(message.Data, out count);
					Count = count;
					break;
				case HelpshiftStatusMailMessage.HelpshiftStatus.SessionEnded:
					Count = Game.Core.MenuContext.HelpshiftService.GetNotificationCount(false);
					break;
				default:
					break;
			}
		}
	}
}
