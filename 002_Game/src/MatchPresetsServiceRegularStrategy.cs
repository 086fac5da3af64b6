/*
 * Lets presets be switched during a match only until OnPresetSelected is first called, and then
 * only for an available hangar preset index within range.
 */
using Scripts.Utils;

public class MatchPresetsServiceRegularStrategy : IPresetsServiceStrategy 
{
  /// <summary>
  /// Nothing here resets it, so one selection locks switching for the life of this instance.
  /// </summary>
  private bool _presetSelected = false;

  public MatchPresetsServiceRegularStrategy() 
  {
  }

  public void OnPresetSelected()
  {
    _presetSelected = true;
  }
  
  public virtual bool CanSwitchToPreset(int index) 
  {
    if (!PresetSwitchUnlocked()) 
    {
      return false;
    }

    return Player.PresetsServerData.Available 
        && index.InListRange(Player.ServerPlayerData.HangarPresetsCount);
  }

  public bool PresetSwitchUnlocked() 
  {
    return !_presetSelected;
  }
}
