/*
 * Shows this panel only while the clan expansion event is active. TryShowClanExpansion asks the
 * event service through a new holder, and the answer activates the object only if the event is
 * active. A finished-event mail message, received while the panel is enabled, hides it and
 * releases the holder.
 */
using Game.Clan;
using Game.Core;
using Game.Mail;
using Scripts.Utils;
using UnityEngine;

public class ClanEventPanel : MonoBehaviour, IMailSubscriber<ClanExpansionFinishedMailMessage>
{
	private Holder _holder;

	public void TryShowClanExpansion()
	{
		_holder = new SimpleHolder();
		MenuContext.ClanExpansionEventService.IsEventActive(_holder, OnIsActiveRetained);
	}

	public void Hide()
	{
		_holder.SafeRelease();
		gameObject.SetActive(false);
	}

	public void OnEventClicked()
	{
		GameUI.UIScreen.Show(GameUI.ScreensManager.Screens.ClanExpansion, null);
	}

	private void OnEnable()
	{
		MailMessenger.Subscribe(this);
	}

	private void OnDisable()
	{
		MailMessenger.Unsubscribe(this);
	}

	private void OnIsActiveRetained(bool active)
	{
		_holder.SafeDeliver(() =>
		{
			if (active)
				gameObject.SetActive(true);
		});
	}

	private void OnDestroy()
	{
		_holder.SafeRelease();
	}

	public void MailReceived(ClanExpansionFinishedMailMessage message)
	{
		Hide();
	}
}
