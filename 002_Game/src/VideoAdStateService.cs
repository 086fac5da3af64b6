using BattleMechs.Client.Message;
using Game.Core;
using Game.Mail;

/// <summary>
/// The rewarded videos' state the server last sent with an answer (MenuContext.VideoAdStateService):
/// whether one may be watched now and how many minutes it takes off a workshop slot.
/// </summary>
public class VideoAdStateService : Service
{
	public VideoAdStateMessage State { get; private set; }

	/// <summary>
	/// Whether a video button of the place is shown: the server's last state lets a video be
	/// watched now (the same state serves every place).
	/// </summary>
	public bool IsVisible(VideoAdInGame place)
	{
		return State != null && State.Available;
	}

	/// <summary>
	/// Keeps the workshop answer's video state and tells the video buttons to look again; an answer
	/// without one leaves the state as it was.
	/// </summary>
	public void Apply(WorkshopMessage workshop)
	{
		if (workshop == null || workshop.VideoAd == null)
			return;
		State = workshop.VideoAd;
		MailMessenger.AddMessageToInbox(new VideoAdSettingsChangedMailMessage());
	}

	/// <summary>
	/// The same for an upgrade's answer (or the upgrade being watched; none leaves the state).
	/// </summary>
	public void Apply(UpgradeResponse upgrade)
	{
		if (upgrade == null || upgrade.VideoAd == null)
			return;
		State = upgrade.VideoAd;
		MailMessenger.AddMessageToInbox(new VideoAdSettingsChangedMailMessage());
	}
}
