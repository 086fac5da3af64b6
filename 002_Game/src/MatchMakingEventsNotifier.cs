using System;
using BattleMechs.Client.Api.V1;
using Game.Mail;

/// <summary>
/// Hands the server's matchmaking notifications (MMNotificationReceived mail, from
/// PhotonEventsDispatcher) to the matchmaker that listens: an invalidated matchmaking session
/// means the player was dropped from the queue, a room created takes the player to its match.
/// </summary>
public class MatchMakingEventsNotifier : IMatchMakingEventsNotifier, IMailSubscriber<MMNotificationReceived>, IDisposable
{
	private IServerMatchmaker _matchmaker;

	public bool NotificationsActive
	{
		get { return _matchmaker != null; }
	}

	public void StartListeningNotifications(IServerMatchmaker hangarBasedMM)
	{
		if (_matchmaker == null)
		{
			MailMessenger.Subscribe<MMNotificationReceived>(this);
		}
		_matchmaker = hangarBasedMM;
	}

	public void EndListeningNotification()
	{
		if (_matchmaker != null)
		{
			MailMessenger.Unsubscribe<MMNotificationReceived>(this);
			_matchmaker = null;
		}
	}

	public void MailReceived(MMNotificationReceived message)
	{
		if (_matchmaker != null && message.NotificationType == NotificationType.MatchMakingSessionInvalidated)
		{
			_matchmaker.KickedFromMatchMaking();
		}
		else if (_matchmaker != null && message.NotificationType == NotificationType.GameRoomCreated)
		{
			_matchmaker.GoToMatch(message.GetNotification<BattleMechs.Client.Api.V1.Notifications.GameRoomCreated>().GameRoomInfo);
		}
	}

	public void Dispose()
	{
		EndListeningNotification();
	}
}
