using Game.Core;
using Game.Localization;
using Game.Mail;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The button that shows a rewarded video for its place: pressable only while a video is ready
/// there, its label saying so; it looks again whenever the ads' availability changes.
/// </summary>
public class VideoAdButton : MonoBehaviour, IMailSubscriber<VideoAdSettingsChangedMailMessage>
{
	[SerializeField]
	private Button _button;

	[SerializeField]
	private VideoAdInGame _placement;

	[SerializeField]
	private Text _label;

	[SerializeField]
	private string _readyKey = "video_ad/watch";

	[SerializeField]
	private string _notAvailableKey = "video_ad/not_available";

	public Button BaseButton
	{
		get { return _button; }
	}

	/// <summary>
	/// Whether a video is ready for the button's place now.
	/// </summary>
	public bool IsReady
	{
		get { return PlayerContext.AdsService != null && PlayerContext.AdsService.IsReady(_placement); }
	}

	/// <summary>
	/// Shows or hides the button; shown, it looks at the ads again.
	/// </summary>
	public void SetActive(bool active)
	{
		gameObject.SetActive(active);
		if (active)
		{
			Refresh();
		}
	}

	public void Refresh()
	{
		var ready = IsReady;
		_button.interactable = ready;
		if (_label != null)
		{
			_label.text = Localization.GetText(ready ? _readyKey : _notAvailableKey);
		}
	}

	public void MailReceived(VideoAdSettingsChangedMailMessage message)
	{
		Refresh();
	}

	private void OnEnable()
	{
		MailMessenger.Subscribe<VideoAdSettingsChangedMailMessage>(this);
		Refresh();
	}

	private void OnDisable()
	{
		MailMessenger.Unsubscribe<VideoAdSettingsChangedMailMessage>(this);
	}
}
