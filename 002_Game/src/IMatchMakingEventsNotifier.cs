/// <summary>
/// Check server notifications
/// </summary>
public interface IMatchMakingEventsNotifier
{
  /// <summary>
  /// User can notify about changes in matchmaking on server 
  /// </summary>
  bool NotificationsActive { get; }

  /// <summary>
  /// Start listen server notifications
  /// </summary>
  void StartListeningNotifications(IServerMatchmaker hangarBasedMM);

  /// <summary>
  /// Ends listen server notifications
  /// </summary>
  void EndListeningNotification();
}
