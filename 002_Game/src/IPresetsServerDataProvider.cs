using BattleMechs.Client.Message;


/// <summary>
/// Exposes environment for presets load/save, provides event when preset was loaded
/// </summary>
public interface IPresetsServerDataProvider
{
  /// <summary>
  /// Feature flag.
  /// </summary>
  bool Enabled { get; }

  /// <summary>
  /// Presets can be loaded from server ?
  /// </summary>
  bool Available { get; }

  /// <summary>
  /// Available presets count.
  /// </summary>
  int Count { get; }

  /// <summary>
  /// Max count of available presets.
  /// </summary>
  int MaxPresetsInStore { get; }

  /// <summary>
  /// First preset minimal player level which it's available.
  /// </summary>
  int MinLevel { get; }

  /// <summary>
  /// Data from Wallet config
  /// </summary>
  HangarPresetsConfig Config { get; }

}
