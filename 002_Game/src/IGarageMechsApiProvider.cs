using BattleMechs.Client;
using BattleMechs.Client.Message;
using System;

/// <summary>
/// IGarageMechsApiProvider -Adapter-Strategy impl for client garage switcher
/// </summary>
public interface IGarageMechsApiProvider
{
  void Load(Action onSuccess, Action<PlayerRequestFailInfo> onFail);

  /// <param name="presetIndex">Hangar preset index.</param>
  /// <param name="garageSlotIdx">Mech index in mechs array.</param>
  /// <param name="mechClassId">Mech class.</param>
  /// <param name="source">Where does player take mech from.</param>
  /// <param name="onSuccess">Resulting MechMessage.</param>
  /// <param name="onFail">Error.</param>
  void Add(int presetIndex, int garageSlotIdx, string mechClassId, string source, Action<MechMessage> onSuccess, Action<PlayerRequestFailInfo> onFail);

  /// <summary>
  /// Failure comes through ErrorCallback here, unlike Load, Add and AddGarageSlot, which take
  /// Action&lt;PlayerRequestFailInfo&gt;.
  /// </summary>
  void InstallMechInSlot(int presetIndex, int garageSlotIdx, string mechId, Action onSuccess, ErrorCallback onFail);

  void AddGarageSlot(Action onSuccess, Action<PlayerRequestFailInfo> onFail);


  /// <summary>
  /// Keyed by mech id, not by preset or slot; success hands back a MechMessage.
  /// </summary>
  void UpdateMechInfo(string mechId, Action<MechMessage> onSuccess, ErrorCallback onFail);

}
