using BattleMechs.Client;
using BattleMechs.Client.Message;
using System;

/// <summary>
/// IPresetsApiProvider -Adapter-Strategy impl for client garage switcher
/// </summary>
public interface IPresetsApiProvider
{

  /// <summary>
  /// Buy one hangar preset and archive previous.
  /// </summary>
  /// <param name="onSuccess">Invoked on success.</param>
  void BuySet(Action onSuccess, ErrorCallback onError);

}
