/// <summary>
/// Script that implement this interface recieve squad events
/// </summary>
public interface ISquadEventsListener
{
  /// <summary>
  /// Squad members list changed
  /// </summary>
  void SquadChanged();

  /// <summary>
  /// Sduad leader send kick
  /// </summary>
  void ReceiveKick();

  /// <summary>
  /// Squad leader canceletion match
  /// </summary>
  void SquadLeaderEndMatching();

  /// <summary>
  /// Squad leader start matching
  /// </summary>
  void SquadLeaderStartMatching();

  /// <summary>
  /// Part members decide to set isClosed to false
  /// </summary>
  void MatchOpen();

  /// <summary>
  /// Called when new leader or leader that leave squad send this event
  /// </summary>
  void PlayerLeadershipStatusChanged(bool status);
}
