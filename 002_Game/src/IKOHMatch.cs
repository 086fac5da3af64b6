using Game.Match;
using System;

/// <summary>
/// Special KOH game interface
/// </summary>
public interface IKOHMatch : IMatch, ITeamMatch
{
  KOHGame kohGame { get; }

  int winScoreValue { get; }

  /// <summary>
  /// onForceUpdate has no arguments; handlers must reread kohGame state themselves.
  /// </summary>
  event Action onForceUpdate;
}
