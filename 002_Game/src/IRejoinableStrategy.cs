using Game.Core;
using System;

/// <summary>
/// Interface for classes that responsible for game rejoining.
/// </summary>
public interface IRejoinableStrategy
{
  /// <summary>Message shown on game start.</summary>
  string ReconnectConfirmation { get; }

  /// <summary>Text in button of reconnect request.</summary>
  string ReconnectConfirmationButton { get; }

  /// <summary>Whether player can reconnect to a match.</summary>
  bool ReconnectForbidden { get; }

  /// <summary>How many minutes passed as a result of last check.</summary>
  long GetTimeDiff { get; }

  /// <summary>Rejoin to *MODE*.</summary>
  /// <param name="onFinish">Contains status of rejoining process.</param>
  /// <returns>Holds logic for work of some mode.</returns>
  Holder Rejoin(Action<RejoinResult> onFinish);

  /// <summary>Cancel pending rejoin.</summary>
  /// <param name="onFinish">Contains status of rejoining process.</param>
  void RejoinCancel(Action<RejoinResult> onFinish);

  /// <summary>Remove cached data.</summary>
  void DeleteSavedData();
}
