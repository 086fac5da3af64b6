/// <summary>
/// Two checks answer yes or no; OnPresetSelected is the only action here.
/// </summary>
public interface IPresetsServiceStrategy
{
  /// <summary>
  /// On Preset tab clicked by user
  /// </summary>
  void OnPresetSelected();

  /// <summary>
  /// Preset switch available (not in battle, for example)
  /// </summary>
  bool CanSwitchToPreset(int index);


  /// <summary>
  /// Switch loaded and userPresets loaded
  /// </summary>
  bool PresetSwitchUnlocked();
}
