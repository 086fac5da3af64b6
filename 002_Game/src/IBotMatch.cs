/// <summary>
/// Special interface for add and activate bots on stage
/// Can be used with bot console coomands
/// </summary>
public interface IBotMatch
{
  string matchId { get; set; }

  /// <summary>
  /// The bool result reports whether the bot was added to that team.
  /// </summary>
  bool AddBotToPlayerTeam(IBot actor);

  bool AddBotToEnemyTeam(IBot actor);
}
